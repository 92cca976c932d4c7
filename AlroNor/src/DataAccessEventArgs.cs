/*
 * Event data holding one select string, stored unchecked and null until set.
 */
namespace AlroNor
{
	public class DataAccessEventArgs
	{
		protected string select_;

		public DataAccessEventArgs()
		{
		}

		public string Select
		{
			get
			{
				return select_;
			}
			set
			{
				select_ = value;
			}
		}
	}
}
