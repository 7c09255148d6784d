/*
 * Reports device traits: tablet status from the current screen width, and the display scale from a
 * native function.
 */
using UnityEngine;
using System.Runtime.InteropServices;

using DallaVo;


namespace DallaVo
{
    public class NPUtility : MonoBehaviour
    {
        /// <summary>
        /// "__Internal" binds to a native symbol linked statically into the player, as on iOS
        /// builds.
        /// </summary>
        [DllImport( "__Internal" )]
        static extern private bool npIsIPad();

        [DllImport( "__Internal" )]
        static extern private float npScreenScale();

        public static bool IsTablet() 
        {
            bool isTab = false;
            // Only the current width is checked, so the answer can change with screen orientation.
            if (UnityEngine.Screen.width >= 1024 ) 
                isTab = true;
            return isTab;
        }
        
        //Query to see if the Screen has been scale for high resolution
        public static float ScreenScale()
        {
            return npScreenScale();
        }
    }
}
