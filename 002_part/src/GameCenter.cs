/*
 * An empty MonoBehaviour; its constructor does nothing and it adds no behaviour.
 */
using UnityEngine;


public class GameCenter : MonoBehaviour
{
	public GameCenter ()
	{
	}
}
