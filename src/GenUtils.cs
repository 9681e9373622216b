using UnityEngine;

//General purpose helpers, not specific to the RTS scripts.
public class GenUtils {
	
	/// <summary>
	/// The T on this transform, else on its nearest parent that has one, else null.
	/// </summary>
	public static T GetFirstAncestorOfType<T>(Transform t) where T : Component {
		while(t != null){
			T found = t.GetComponent<T>();
			if(found != null){
				return found;
				}
			t = t.parent;
			}
		return null;
		}
	
	/// <summary>
	/// A new array of the entries that are not null, in order; a destroyed object counts as null.
	/// </summary>
	public static T[] CullNulls<T>(ref T[] list) where T : Object {
		int count = 0;
		foreach(T item in list){
			if(item != null){
				count++;
				}
			}
		T[] culled = new T[count];
		int index = 0;
		foreach(T item in list){
			if(item != null){
				culled[index] = item;
				index++;
				}
			}
		return culled;
		}
	
	public static T[] DeepCopy<T>(ref T[] list) {
		return (T[])list.Clone();
		}
	
	public static void SetActiveObjects(ref GameObject[] list, bool mode) {
		foreach(GameObject go in list){
			if(go != null){
				go.SetActive(mode);
				}
			}
		}
	}
