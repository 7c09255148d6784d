/*
 * Returns Unity's data path, or builds a Documents path beside the folder that holds it.
 */
using System;

using UnityEngine;

namespace DallaVo
{
	public class NPFileManager : MonoBehaviour
	{
		public NPFileManager(){}
		
        public static string privateDirectory()
        {
            return Application.dataPath.ToString();
        }
		
		public static string GetiPhoneDocumentsPath() 
		{
			// For /A/App/Data, dropping five characters gives /A/App, cutting at the last slash
			// gives /A, and the result is /A/Documents.
			var path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
			path = path.Substring( 0, path.LastIndexOf( '/' ) );
			return path + "/Documents";
		}
	}
}
