// Stands in for DynamicJson, an outside library (global namespace) that reads JSON text as a dynamic
// object and writes an object as JSON. Written from its callers in 010 QuabeVo; the parsing and the
// writing are handed on to Newtonsoft.Json. Objects and arrays come back as DynamicJson (members,
// indexers, foreach, IsDefined); strings, numbers and booleans come back as plain CLR values, null as null.
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class DynamicJson : DynamicObject, IEnumerable
{
	readonly JToken token;

	DynamicJson(JToken token) { this.token = token; }

	/// <summary>Reads JSON text; date-like strings stay strings.</summary>
	public static dynamic Parse(string json)
	{
		using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
			return Wrap(JToken.ReadFrom(reader));
	}

	/// <summary>Writes an object (e.g. an anonymous one) as JSON.</summary>
	public static string Serialize(object obj)
	{
		return JsonConvert.SerializeObject(obj);
	}

	/// <summary>True when this object has a member of that name.</summary>
	public bool IsDefined(string name)
	{
		var obj = token as JObject;
		return obj != null && obj.Property(name) != null;
	}

	static object Wrap(JToken t)
	{
		if (t.Type == JTokenType.Object || t.Type == JTokenType.Array)
			return new DynamicJson(t);
		var value = t as JValue;
		return value == null ? null : value.Value;
	}

	public override bool TryGetMember(GetMemberBinder binder, out object result)
	{
		var obj = token as JObject;
		JToken value = null;
		result = null;
		if (obj == null || !obj.TryGetValue(binder.Name, out value))
			return false;
		result = Wrap(value);
		return true;
	}

	public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
	{
		result = null;
		if (indexes.Length != 1)
			return false;
		if (token is JObject && indexes[0] is string)
		{
			JToken value;
			if (!((JObject)token).TryGetValue((string)indexes[0], out value))
				return false;
			result = Wrap(value);
			return true;
		}
		if (token is JArray && indexes[0] is int)
		{
			var array = (JArray)token;
			int i = (int)indexes[0];
			if (i < 0 || i >= array.Count)
				return false;
			result = Wrap(array[i]);
			return true;
		}
		return false;
	}

	/// <summary>An array gives its items, an object its members' values.</summary>
	public IEnumerator GetEnumerator()
	{
		IEnumerable<JToken> items = token is JArray ? (IEnumerable<JToken>)token : ((JObject)token).PropertyValues();
		foreach (var item in items)
			yield return Wrap(item);
	}

	public override string ToString()
	{
		return token.ToString(Formatting.None);
	}
}
