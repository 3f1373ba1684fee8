/*
 * Sets the maximum width of a TextSizer from the container type and the screen aspect ratio, then
 * refreshes the sizer. ScreenHelper.CurrentAspectRatio supplies the ratio by picking the nearest
 * of five fixed ratios to the screen's width-to-height value.
 */
using TMPro;
using UnityEngine;

namespace ELVAVAN
{
    public class ContainerAspectRatioSettings : MonoBehaviourWait
    {
        public EContainerType contType;
        public TextSizer txtSizer;
        //In this function, we will change the max size of the text sizer so that the text will always be aligned.
        public void Start()
        {
            EAspectRatio cr = ScreenHelper.CurrentAspectRatio();

            // Three width tables apply. FullScreen, Right and Narrative share one table.
            // NarrativeMultiple is 50 narrower at every ratio (16:10 gives 1130 against 1180).
            // Every other type is 20 wider (1200 against 1180). Any ratio not listed, such as
            // Unknown, leaves MaxSize.x unchanged.
            if (contType == EContainerType.FullScreen || 
                contType == EContainerType.Right || 
                contType == EContainerType.Narrative)
            {
                if (cr == EAspectRatio._16_10) { txtSizer.MaxSize.x = 1180; }
                else if (cr == EAspectRatio._16_9) { txtSizer.MaxSize.x = 1225; }
                else if (cr == EAspectRatio._3_2) { txtSizer.MaxSize.x = 1138; }
                else if (cr == EAspectRatio._4_3) { txtSizer.MaxSize.x = 1088; }
                else if (cr == EAspectRatio._5_4) { txtSizer.MaxSize.x = 1045; }
            }
            else if (contType == EContainerType.NarrativeMultiple)
            {
                if (cr == EAspectRatio._16_10) { txtSizer.MaxSize.x = 1130; }
                else if (cr == EAspectRatio._16_9) { txtSizer.MaxSize.x = 1175; }
                else if (cr == EAspectRatio._3_2) { txtSizer.MaxSize.x = 1088; }
                else if (cr == EAspectRatio._4_3) { txtSizer.MaxSize.x = 1038; }
                else if (cr == EAspectRatio._5_4) { txtSizer.MaxSize.x = 995; }
            }
            else
            {
                if (cr == EAspectRatio._16_10) { txtSizer.MaxSize.x = 1200; }
                else if (cr == EAspectRatio._16_9) { txtSizer.MaxSize.x = 1245; }
                else if (cr == EAspectRatio._3_2) { txtSizer.MaxSize.x = 1158; }
                else if (cr == EAspectRatio._4_3) { txtSizer.MaxSize.x = 1108; }
                else if (cr == EAspectRatio._5_4) { txtSizer.MaxSize.x = 1065; }
            }
            // Runs after every branch, including when MaxSize.x was left as it was.
            txtSizer.Refresh();
        }

        private bool doOnce = true;
    }
}
