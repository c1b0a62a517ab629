/*
 * Each frame, calls Process on every IProcess in the shared static list, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProcessManager : MonoBehaviour
{

	public static List<IProcess> processItems = new List<IProcess>();
	
	void Update(){
		
		for(int i = 0; i < processItems.Count; i++){
			processItems[i].Process();
		}
	}
}
