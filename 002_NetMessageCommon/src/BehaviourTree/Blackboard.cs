using System.Collections.Generic;

namespace BehaviourTree
{
	/// <summary>
	/// 黑板: named values shared by the nodes of one tree. AddData replaces an existing value; a
	/// missing name reads as null (default for GetData&lt;T&gt;).
	/// </summary>
	public class Blackboard
	{
		readonly Dictionary<string, object> datas = new Dictionary<string, object>();

		public void AddData(string name, object value)
		{
			datas[name] = value;
		}

		public object GetData(string name)
		{
			object value;
			datas.TryGetValue(name, out value);
			return value;
		}

		public T GetData<T>(string name)
		{
			object value = GetData(name);
			return value == null ? default(T) : (T)value;
		}
	}
}
