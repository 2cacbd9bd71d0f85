/*
 * Map has an empty body; all its members come from Singleton<Map>.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Map : Singleton<Map> {
	
}
