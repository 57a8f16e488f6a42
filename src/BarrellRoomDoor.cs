/*
 * A Door subclass that holds a barrel object reference and adds no behaviour.
 */
using UnityEngine;

public class BarrellRoomDoor : Door
{

    public GameObject barrellObjs;
}
