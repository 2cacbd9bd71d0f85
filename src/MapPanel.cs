/*
 * MapPanel has an empty body; all its members come from Singleton<MapPanel>.
 */
using UnityEngine;

public class MapPanel : Singleton<MapPanel> {
	
}
