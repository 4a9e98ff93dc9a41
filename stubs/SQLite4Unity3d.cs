// Stand-in for SQLite4Unity3d, the Unity copy of sqlite-net: only the two column attributes that ActiveUser names.
// The database itself is the sqlite-net-pcl package (DBManager).
using System;

namespace SQLite4Unity3d
{
	[AttributeUsage(AttributeTargets.Property)] public class PrimaryKeyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Property)] public class AutoIncrementAttribute : Attribute { }
}
