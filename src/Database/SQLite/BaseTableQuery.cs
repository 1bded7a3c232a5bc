/*
 * Declares an abstract query base whose nested Ordering pairs a column name with a sort direction.
 */
using Assets.Scripts.Database.SQLite.Enums;
using System.Linq.Expressions;

using Arr = Assets.Scripts.Database.SQLite.Attributes;

namespace Assets.Scripts.Database.SQLite
{
	public abstract class BaseTableQuery
	{
		protected class Ordering
		{
			public string ColumnName { get; set; }
			public bool Ascending { get; set; }
		}
	}
}
