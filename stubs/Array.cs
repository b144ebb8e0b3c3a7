// Stand-in for UnityScript's Array, as GUITouchScroll uses it: a row of slots, read and set by index.
namespace UnityScript.Lang
{
	public class Array
	{
		object[] items;

		public Array() : this(0) { }
		public Array(int length) { items = new object[length]; }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
	}
}
