using UnityEngine;

/// <summary>
/// Field layout follows the JSON entries shown above: times and gold.
/// </summary>
public class GetItem
{
	
	//	"timesgift": [
	//	{
	//		"times": 2,
	//		"gold": 3
	//	}
	//	],
	
	public int times;
	
	public int gold;
	
	
	
	
	
		public GetItem ()
	{
	}
	
	
}
