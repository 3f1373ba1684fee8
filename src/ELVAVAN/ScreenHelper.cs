using UnityEngine;

namespace ELVAVAN
{
	public class ScreenHelper : MonoBehaviour
	{
		/// <summary>
		/// This method is to determine the ratio of scrren
		/// by doing some math we determine the ratio of the current screen (is 16x9, 4x3, etc...)
		/// </summary>
		/// <returns></returns>
		public static EAspectRatio CurrentAspectRatio() {
			float[] aspects = {16f/9f, 16f/10f, 3f/2f, 4f/3f, 5f/4f};
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			// A screen of 1920 by 1080 gives 1.777..., nearest to 16/9 at index 0.
			float screenRatio = screenWidth / screenHeight;
			// The index order matches the branches below; reordering aspects changes which ratio
			// is returned.
			int key = findClosestIndex(aspects, screenRatio);
			if (key == 0) {
				return EAspectRatio._16_9;  
			} else if (key == 1) {
				return EAspectRatio._16_10;  
			} else if (key == 2) {
				return EAspectRatio._3_2;  
			} else if (key == 3) {
				return EAspectRatio._4_3;  
			} else if (key == 4) {
				return EAspectRatio._5_4;  
			} else {
				// Not reached with five entries, since findClosestIndex always returns 0 to 4.
				return EAspectRatio.Unknown;  
			}
		}

		/// <summary>
		/// Returns the index of the value nearest to val; ties keep the earlier index, and an empty
		/// array returns 0.
		/// </summary>
		public static int findClosestIndex(float[] arr, float val)
		{
			float[] distances = new float[arr.Length];
			int cnt = 0;

			foreach(var item in arr)
			{
				distances[cnt] = Mathf.Abs(item - val);
				cnt++;
			}   

			// Works as infinity only while every distance stays under 9999.
			float minDist = 9999f;
			int minInd = 0;
			int ind = 0;
   
			foreach(var item in distances)
			{
				if(item < minDist)
				{
					minDist = item;
					minInd = ind;
				}
				ind++;
			}
   
			return minInd;
		}
	}
}
