/*
 * Test component that reads the "pk1" text resource, deserializes it into a FightModel, sets that
 * as the shared FightModel instance and then loads the s_zzpk scene.
 */
using UnityEngine;
using System.Text;
public class testpk : MonoBehaviour
{
		
		void Start ()
		{
				Debug.LogWarning ("test*****************");
		}		

		private void btnClickGotoZZScene ()
		{
				test();
		}

		private void test ()
		{

				Debug.LogWarning ("test*****************");
				
				StringBuilder sb=CaltenoFile.readTextASStringBuilder ("pk1");

                Debug.Log("sb:"+sb.ToString());
				FightModel model = CaltenoJson.ToObject<FightModel> (sb.ToString ());
				
				FightModel.setInstance (model);

				Debug.Log (FightModel.getInstance ().tolog ());

				// The model is set as the shared instance before the scene changes.
				Application.LoadLevel ("s_zzpk");
		}
}
