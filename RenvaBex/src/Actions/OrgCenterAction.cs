/*
 * Keeps a settable text on a base action and gathers such actions in a typed list, where AddRange
 * feeds each item through Add and the indexer casts each stored object back.
 */
using System.Collections;

namespace RenvaBex.Actions
{
	public class OrgCenterAction
	{
		public OrgCenterAction()
		{
		}
		protected string actionText_;
		public string ActionText
		{
			get
			{
				return this.actionText_;
			}
			set
			{
				this.actionText_ = value;
			}
		}

	}


	public class OrgCenterActionCollection : CollectionBase
	{

		public OrgCenterActionCollection()
		{
		}

		public void AddRange(OrgCenterActionCollection actions)
		{
			foreach(OrgCenterAction a in actions)
			{
				this.Add(a);
			}

		}
		public void Add(OrgCenterAction action)
		{
			// Add to the Collection
			this.List.Add(action);
		
		}
		/// <summary>
		/// Casts the stored object back to the action type; an index outside 0 to Count-1 throws.
		/// </summary>
		public OrgCenterAction this[int id]
		{
			get
			{
				return ((OrgCenterAction)this.List[id]);
			}
		}
		

	}
}
