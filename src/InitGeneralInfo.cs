/*
 * Holds a list of InitGeneralItem records read from the text resource guide/general_new behind a
 * lazily created static instance, and finds a record by its key.
 */
using UnityEngine;
using System.Collections.Generic;


	public class InitGeneralInfo {
		
		private static InitGeneralInfo instance;

		public List<InitGeneralItem> list;

		public static void setInstance( InitGeneralInfo instance ){
			InitGeneralInfo.instance = instance;
		}
		
		/// <summary>
		/// On first call creates an empty instance whose list is null; loadGeneralData later
		/// replaces it.
		/// </summary>
		public static InitGeneralInfo getInstance(){
			if( instance == null ){
				return instance = new InitGeneralInfo();
			}
			return instance;
		}

		/// <summary>
		/// Linear scan that returns the first item with a matching key; null when the list is null,
		/// empty or has no match.
		/// </summary>
		public InitGeneralItem getGeneralByKey( int key ){
			if( null != list && list.Count >0 ){
				foreach( InitGeneralItem bi in list ){
					if( bi.key == key ){
						return bi;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Parses into a new object and installs it as the static instance. The object this is
		/// called on keeps its own list unchanged, so read the data through getInstance afterwards.
		/// </summary>
		public void loadGeneralData( ){
			
			System.Text.StringBuilder sbInterface = CaltenoFile.readTextASStringBuilder("guide/general_new");
			InitGeneralInfo bri = CaltenoJson.ToObject<InitGeneralInfo>(sbInterface.ToString());
			setInstance( bri );
			sbInterface.Remove(0,sbInterface.Length);
			sbInterface = null;
		}

		private void tolog( ){
			foreach( InitGeneralItem sb in list ){
				if( sb != null ){
					Debug.Log( "			" + sb.tolog() );
				}
			}
		}

	}


	public class InitGeneralItem {
		public int id;
		public int key;
		
		public string sid;
		public string soiderType;
		public string zf ;
		public string name ;
		public string pic ;

		public string s_tong = "";
		public string s_yong ="";
		public string s_zhi = "";
		
		public string tolog( ){
			return " key: "+key  + "  sid:"+ sid +  "  id:"+id+ "  name:"+name + "  pic:"+pic + "  zf:"+zf + "   soiderType:"+soiderType;
		}
		
	}
