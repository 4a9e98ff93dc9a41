// Stand-in for the PList reader the scripts use (a property-list file read into a dictionary), handing the
// parsing on to the plist-cil package: dictionaries come back as Dictionary<object, object>, arrays as
// List<object>, integers as int, reals as float, booleans as bool, strings as string.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Claunia.PropertyList;

public class PList : Dictionary<string, object>
{
	public PList(string path)
	{
		var root = (NSDictionary)PropertyListParser.Parse(new FileInfo(path));
		foreach (var pair in root) this[pair.Key] = Convert(pair.Value);
	}

	static object Convert(NSObject o)
	{
		switch (o)
		{
			case NSDictionary d: return d.ToDictionary(p => (object)p.Key, p => Convert(p.Value));
			case NSArray a: return a.Select(Convert).ToList();
			case NSNumber n when n.isBoolean(): return n.ToBool();
			case NSNumber n when n.isInteger(): return n.ToInt();
			case NSNumber n: return n.floatValue();
			case NSString s: return s.Content;
			case NSDate date: return date.Date;
			case NSData data: return data.Bytes;
			default: return o?.ToObject();
		}
	}
}
