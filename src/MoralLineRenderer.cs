/*
 * Keeps a LineRenderer running through the targets' positions in array order, refreshed every
 * frame and, because of ExecuteInEditMode, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoralLineRenderer : MonoBehaviour
{
    [SerializeField]
    private LineRenderer line;
    [SerializeField]
    private GameObject[] targets;

    private void DrawLine()
    {
        var pointList = new Vector3[targets.Length];
        for (int i = 0; i < pointList.Length; i++)
        {
            pointList[i] = targets[i].transform.position;
        }
        line.SetPositions(pointList);
    }

    private void Update()
    {
        DrawLine();
    }
}
