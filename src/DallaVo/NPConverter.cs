/*
 * Static helpers that copy a hashtable's values into an ArrayList and convert angles between
 * degrees and radians.
 */
using System.Collections;

namespace DallaVo
{
	public class NPConverter
	{
		public NPConverter ()
		{
		}
		
		public static ArrayList HashTableToArrayList(Hashtable hTable)
		{
			ArrayList keysArray = new ArrayList();
			
			// Each key is cast to int, so every key must be a boxed int.
			foreach (int key in hTable.Keys) {
				// Add the value to the array, don't need the key
				keysArray.Add(hTable[key]);
			}
			return keysArray;
		}

		public static float ConvertToRadians(float angleInDegrees)
		{
			// Example: 90 degrees gives 90 / 360 × 2π ≈ 1.5708 radians.
			return angleInDegrees / 360.0f * ( 2.0f * (float)System.Math.PI );
		}

		public static float ConvertToDegrees(float angleInRadians)
		{
			return angleInRadians * ( 180.0f / (float)System.Math.PI );
		}
	}
}
