/*
 * Row model for a SQLite users table mapped through SQLite4Unity3d; ToString prints only the name.
 */
using SQLite4Unity3d;

public class ActiveUser
{
	[AutoIncrement, PrimaryKey]
	public string name {get;set;}
	public string photo {get;set;}
	public int identifier {get;set;}

	public override string ToString ()
	{
		return string.Format ("[name={0}]", name);
	}
}
