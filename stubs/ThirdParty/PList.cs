// Stands in for the PList class (a plist reader of the Unity community) that the scripts use.
// An XML property list is parsed with the plist-cil package (Claunia.PropertyList): dictionaries
// become PList (a Dictionary<object,object> whose string indexer gives null for an absent key),
// arrays List<object>, integers int (long when too big), reals double, booleans bool, strings
// string, dates DateTime, data byte[].
using System;
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

public class PList : Dictionary<object, object>
{
	public PList()
	{
	}

	public PList(string file)
	{
		Load((NSDictionary)PropertyListParser.Parse(File.ReadAllBytes(file)));
	}

	public void PListFromString(string plistXml)
	{
		Clear();
		Load((NSDictionary)XmlPropertyListParser.ParseString(plistXml));
	}

	public object this[string key]
	{
		get
		{
			object value;
			return TryGetValue(key, out value) ? value : null;
		}
		set { base[key] = value; }
	}

	void Load(NSDictionary dict)
	{
		foreach (KeyValuePair<string, NSObject> pair in dict)
			base[pair.Key] = Convert(pair.Value);
	}

	static object Convert(NSObject obj)
	{
		if (obj is NSDictionary) {
			PList dict = new PList();
			dict.Load((NSDictionary)obj);
			return dict;
		}
		if (obj is NSArray) {
			List<object> list = new List<object>();
			foreach (NSObject item in (NSArray)obj)
				list.Add(Convert(item));
			return list;
		}
		if (obj is NSNumber) {
			NSNumber number = (NSNumber)obj;
			if (number.isBoolean())
				return number.ToBool();
			if (number.isInteger()) {
				long value = number.ToLong();
				if (value >= int.MinValue && value <= int.MaxValue)
					return (int)value;
				return value;
			}
			return number.ToDouble();
		}
		if (obj is NSString)
			return ((NSString)obj).Content;
		if (obj is NSDate)
			return ((NSDate)obj).Date;
		if (obj is NSData)
			return ((NSData)obj).Bytes;
		return null;
	}
}
