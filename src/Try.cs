using UnityEngine;
using UnityEngine.UI;//GraphicRaycaster组件 - needed to access GraphicRaycaster
using UnityEngine.EventSystems;
using System.Collections.Generic;//List 所需要引入的

/// <summary>
/// Logs the UI graphics under the pointer on each left click.
/// </summary>
public class Try : MonoBehaviour
{
    private GraphicRaycaster m_Raycaster;
    private PointerEventData m_PointerEventData;
    //Event system requires only if not using Input Manager
    private EventSystem m_EventSystem;
 	//创建成员变量
    public List<RaycastResult> RaycastResults;//实例化list

    //Start()函数在程序刚开始时运行
    void Start()
    {
        // The list is created once and reused on every click.
        RaycastResults = new List<RaycastResult>();//new一个list的对象  
        m_Raycaster = GetComponent<GraphicRaycaster>();
    }
 
    void Update()
    {
        //监测到按下鼠标左键
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Raycast appends hits to the list, so clearing it first keeps hits from an earlier
            // click from being logged again.
            RaycastResults.Clear();//清除存储的射线碰撞
            //模拟一个单击事件
            m_PointerEventData = new PointerEventData(m_EventSystem);
            //position为单击时的坐标
            m_PointerEventData.position= Input.mousePosition;
            //射线碰撞检测.这个方法需要参数，单击事件和射线碰撞结果的list集合。
            m_Raycaster.Raycast(m_PointerEventData, RaycastResults);
            //一旦监测到射线碰撞了获取碰撞到物体名
            foreach (RaycastResult item in RaycastResults)
            {
                // One line is logged per hit, and nothing is logged when the pointer is over no
                // graphic this raycaster covers.
                Debug.Log("GraphRaycastHit:" + item.gameObject.name);
            }
        }
    }
}
