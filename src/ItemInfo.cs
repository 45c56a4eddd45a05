/*
 * Plain data holder for one item's image path, name, message, category and priority.
 */
using UnityEngine;

public class ItemInfo {

	public string imagePath = string.Empty;
	public string name = string.Empty;
	public string message = string.Empty;
	public int category;
	public int priority;
}
