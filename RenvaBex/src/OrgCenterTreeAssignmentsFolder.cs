/*
 * Folder node that adds nothing to its base; both constructors pass tree, name and optional image
 * straight through.
 */
namespace RenvaBex
{
	public class OrgCenterTreeAssignmentsFolder : OrgCenterTreeFolder
	{
		#region Constructors
		public OrgCenterTreeAssignmentsFolder(OrgCenterTreeItems tree, string folderName) : base(tree, folderName)
		{		
		}
		public OrgCenterTreeAssignmentsFolder(OrgCenterTreeItems tree, string folderName, OrgCenterTreeImages image)
			: base(tree, folderName, image)
		{		
		}
		#endregion
	}
}
