/*
 * Tree item for an assignment that shows the Assignment image and stores a parent class ID.
 */
namespace RenvaBex
{
	public class OrgCenterTreeAssignmentItem : OrgCenterTreeItem
	{
		#region Private Data
		private int parentClassID_;
		#endregion

		#region Constructors
		public OrgCenterTreeAssignmentItem(OrgCenterTreeItems tree) : base(tree)
		{
		}
		public OrgCenterTreeAssignmentItem(OrgCenterTreeItems tree, string assignmentName) : base(tree, assignmentName)
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Fixed for every instance; the enum value is cast to give the image index.
		/// </summary>
		public override int ImageIndex
		{
			get
			{
				return (int) OrgCenterTreeImages.Assignment;
			}
		}
		public int ParentClassID
		{
			get{return parentClassID_;}
			set{parentClassID_ = value;}
		}
		#endregion
	}
}
