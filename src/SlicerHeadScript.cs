/*
 * Unity calls OnTriggerStay2D on each physics step while another collider stays in this object's
 * 2D trigger, and the method tests for the Item tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class SlicerHeadScript : MonoBehaviour
{
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.gameObject.tag == "Item")
		{
			
		}
	}
}
