/*
 * Only holds two end-room object references and has no behaviour.
 */
using UnityEngine;

public class Chapter01Ending : MonoBehaviour 
{
	public GameObject endRoomPaddedStuff;
	public GameObject endRoomStuff;
}
