/*
 * Keeps the nodes of an organizer tree (term, class, class notes, folder and assignment items) in
 * one flat bindable list, where each node points to its parent by a numeric ID instead of holding
 * its children. OrgCenterTreeItems.AddItem gives a new item its parent's ID and the next ID from a
 * counter that starts at 1000. It then appends or inserts the item, which raises ListChanged, and
 * last calls the item's AfterAddToTree hook so the item can add its own children. Lookups walk the
 * whole list in order, either by type plus PrimaryKey or by assigned ID. Most methods catch
 * exceptions and pass them to ErrorReportForm.ShowDialog instead of rethrowing, so callers see
 * null, false or no change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CalvaZo;
using System.ComponentModel;
using AlroNor;

namespace RenvaBex
{
    #region OrgCenterTreeItems

    /// <summary>
    /// Event argument that hands the selected class notes item to handlers; the reference is kept
    /// exactly as passed, null included.
    /// </summary>
    public class ClassNotesItemSelectedArgs
    {
        OrgCenterTreeClassNotesItem notesItem_;
        public ClassNotesItemSelectedArgs(OrgCenterTreeClassNotesItem notesItem)
        {
            notesItem_ = notesItem;
        }

        public OrgCenterTreeClassNotesItem ClassNotesItem
        {
            get
            {
                return notesItem_;
            }
        }

    }

    /// <summary>
    /// Event argument carrying the selected assignments folder item.
    /// </summary>
    public class AssignmentsFolderSelectedArgs
    {
        OrgCenterTreeAssignmentsFolder assignmentsFolderItem_;
        public AssignmentsFolderSelectedArgs(OrgCenterTreeAssignmentsFolder assignmentsFolderItem)
        {
            assignmentsFolderItem_ = assignmentsFolderItem;
        }

        public OrgCenterTreeAssignmentsFolder AssignmentsFolderItem
        {
            get
            {
                return assignmentsFolderItem_;
            }
        }

    }

    /// <summary>
    /// Event argument carrying the selected class item.
    /// </summary>
    public class ClassItemSelectedArgs
    {
        OrgCenterTreeClassItem classItem_;
        public ClassItemSelectedArgs(OrgCenterTreeClassItem classItem)
        {
            classItem_ = classItem;
        }

        public OrgCenterTreeClassItem ClassItem
        {
            get
            {
                return classItem_;
            }
        }

    }

    /// <summary>
    /// Event argument carrying the selected term item.
    /// </summary>
    public class TermItemSelectedArgs
    {
        OrgCenterTreeTermItem TermItem_;
        public TermItemSelectedArgs(OrgCenterTreeTermItem TermItem)
        {
            TermItem_ = TermItem;
        }

        public OrgCenterTreeTermItem TermItem
        {
            get
            {
                return TermItem_;
            }
        }

    }
    /// <summary>
    /// Event argument carrying the selected assignment item.
    /// </summary>
    public class AssignmentItemSelectedArgs
    {
        OrgCenterTreeAssignmentItem AssignmentItem_;
        public AssignmentItemSelectedArgs(OrgCenterTreeAssignmentItem AssignmentItem)
        {
            AssignmentItem_ = AssignmentItem;
        }

        public OrgCenterTreeAssignmentItem AssignmentItem
        {
            get
            {
                return AssignmentItem_;
            }
        }

    }
    /// <summary>
    /// Flat store of every node in the tree; parent and child links exist only through ParentID and
    /// ID values, so the collection itself has no nesting.
    /// </summary>
    public class OrgCenterTreeItems : CollectionBase, IBindingList
    {
        /// <summary>
        /// Source of node IDs, advanced once per successful AddItem, so the first added item gets
        /// 1000, the next 1001, and so on; IDs are not reused after removal.
        /// </summary>
        protected int nextID_ = 1000;

        #region Methods

        /// <summary>
        /// Returns the first item in list order whose runtime type equals type or is a base of it
        /// and whose PrimaryKey matches. For example, typeof(OrgCenterTreeTermItem) also matches a
        /// plain OrgCenterTreeItem with the same key. Unlike its siblings it has no try block, so
        /// exceptions reach the caller.
        /// </summary>
        public OrgCenterTreeItem FindItem(Type type, int itemPrimaryKey)
        {
            foreach (OrgCenterTreeItem item in this)
            {
                if (item.GetType().IsAssignableFrom(type) && itemPrimaryKey == item.PrimaryKey)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Same type and key test as FindItem, but it returns a bool, and any exception during the
        /// walk is reported and turned into false.
        /// </summary>
        public bool ContainsItem(Type type, int itemPrimaryKey)
        {
            try
            {
                foreach (OrgCenterTreeItem item in this)
                {
                    if (item.GetType().IsAssignableFrom(type) && itemPrimaryKey == item.PrimaryKey)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            return false;
        }

        /// <summary>
        /// Same body as ContainsItem, so it gives the same answer for the same arguments.
        /// </summary>
        public bool ItemExists(Type type, int itemPrimaryKey)
        {
            try
            {
                foreach (OrgCenterTreeItem item in this)
                {
                    if (item.GetType().IsAssignableFrom(type) && itemPrimaryKey == item.PrimaryKey)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            return false;
        }

        /// <summary>
        /// Matches the ID assigned by AddItem, not PrimaryKey; an item that was never added has ID
        /// -1 and so is only found by passing -1.
        /// </summary>
        public OrgCenterTreeItem FindItemById(int id)
        {
            try
            {
                foreach (OrgCenterTreeItem item in this)
                {
                    if (item.ID == id)
                    {
                        return item;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            return null;
        }

        /// <summary>
        /// FindIndex compares by reference and throws when the item is absent; that throw is caught
        /// here, so removing a missing item only shows the error dialog. A successful RemoveAt
        /// raises ItemDeleted through OnRemoveComplete.
        /// </summary>
        public void RemoveItem(OrgCenterTreeItem item)
        {
            try
            {
                int i = FindIndex(item);
                RemoveAt(i);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// CollectionBase calls this after every insert through List, so both Add and Insert raise
        /// an ItemAdded notice carrying the new index.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            try
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            try
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));

            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Handlers run one after another in this call, and an exception thrown by any handler is
        /// reported here instead of reaching the code that changed the list.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs ev)
        {
            try
            {
                if (onListChanged != null)
                {
                    onListChanged(this, ev);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        #endregion
        #region IBinding List Members
        /// <summary>
        /// Backing delegate for ListChanged; the explicit add and remove accessors let
        /// OnListChanged test it for null and invoke it directly.
        /// </summary>
        ListChangedEventHandler onListChanged;
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                onListChanged += value;
            }
            remove
            {
                onListChanged -= value;
            }
        }
        /// <summary>
        /// Uses reference identity, so an equal but separate item object is not found; it throws
        /// instead of returning -1.
        /// </summary>
        public int FindIndex(OrgCenterTreeItem item)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Object.ReferenceEquals(this[i], item))
                {
                    return i;
                }
            }
            throw new Exception("Item couldn't be found");
        }
        /// <summary>
        /// Passing -1 as the index tells the three-argument overload to append instead of insert.
        /// </summary>
        public void AddItem(OrgCenterTreeItem item, int parent)
        {
            try
            {
                AddItem(item, parent, -1);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// The steps run in a fixed order: check ParentID, set the parent, take a new ID, store the
        /// item, then call AfterAddToTree. The ID must exist before the hook runs, because the hook
        /// may add children whose parent is this ID.
        /// </summary>
        public void AddItem(OrgCenterTreeItem item, int parent, int index)
        {
            try
            {
                // ParentID stays at its initial -1 until an item is added, so a second add of the
                // same item is rejected here, and the rejection is only reported by the catch
                // below.
                if (item.ParentID != -1)
                {
                    throw new Exception("This item has already been added to a tree");
                }

                item.ParentID = parent;

                item.ID = nextID_++;

                if (index == -1)
                {
                    Add(item);
                }
                else
                {
                    Insert(item, index);
                }

                item.AfterAddToTree();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// AddItem calls this overload with a typed item, and the call goes through List, so
        /// OnInsertComplete fires and subscribers get ItemAdded.
        /// </summary>
        public void Insert(object item, int index)
        {
            try
            {
                List.Insert(index, item);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        public void Add(object item)
        {
            try
            {
                List.Add(item);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Checks InnerList directly, which raises no collection callbacks.
        /// </summary>
        public bool Contains(object item)
        {
            return InnerList.Contains(item);
        }
        public OrgCenterTreeItem this[int index]
        {
            get
            {
                return (OrgCenterTreeItem)List[index];
            }
            set
            {
                List[index] = value;
                throw new Exception("Not tested");
            }
        }
        /// <summary>
        /// The remaining IBindingList members tell binding code that the list cannot be sorted,
        /// searched, edited or extended through AddNew. Most of them do nothing or return a fixed
        /// value; ApplySort throws.
        /// </summary>
        public void AddIndex(PropertyDescriptor property)
        {
        }
        public bool AllowNew
        {
            get { return false; }
        }
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new Exception("Not supported");
        }
        public PropertyDescriptor SortProperty
        {
            get { return null; }
        }
        public int Find(PropertyDescriptor property, object key)
        {
            return 0;
        }

        public bool SupportsSorting
        {
            get { return false; }
        }

        public bool IsSorted
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return false; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public ListSortDirection SortDirection
        {
            get { return ListSortDirection.Ascending ; }
        }

        public bool SupportsChangeNotification
        {
            get { return false; }
        }

        public void RemoveSort()
        {
        }

        public object AddNew()
        {
            return null;
        }

        public bool AllowEdit
        {
            get { return false; }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
        }
        #endregion

    }

    #endregion
    #region OrgCenterTreeItem Classes

    /// <summary>
    /// Base node, which also serves as a generic leaf. An item belongs to the tree given at
    /// construction, and AddItem later fills in its place there through ParentID and ID.
    /// </summary>
    public class OrgCenterTreeItem
    {
        OrgCenterTreeItems tree_;

        string value_;

        int primaryKey_;
        /// <summary>
        /// -1 marks an item that has not been added yet; AddItem relies on this value to refuse
        /// duplicate adds.
        /// </summary>
        int parentID_ = -1;
        /// <summary>
        /// Stays -1 until AddItem assigns a value from the collection's counter.
        /// </summary>
        int id_ = -1;

        public OrgCenterTreeItem(OrgCenterTreeItems tree)
        {
            tree_ = tree;
        }

        public OrgCenterTreeItem(OrgCenterTreeItems tree, string val)
        {
            tree_ = tree;
            Value = val;
        }

        /// <summary>
        /// Hook called by AddItem after the item is stored and has its ID; subclasses override it
        /// to add child nodes.
        /// </summary>
        public virtual void AfterAddToTree()
        {

        }

        /// <summary>
        /// Forwards to the virtual ImageIndex, so the value follows whichever subclass override
        /// applies.
        /// </summary>
        public virtual int ImageIndexIntValue
        {
            get
            {
                return ImageIndex;
            }
        }

        public bool Expanded
        {
            get
            {
                return true;
            }
        }

        public virtual int ImageIndex
        {
            get
            {
                return 1;
            }
        }

        public OrgCenterTreeItems ParentTree
        {
            get
            {
                return tree_;
            }
            set
            {
                tree_ = value;
            }
        }

        public int ParentID
        {
            get
            {
                return parentID_;
            }

            set
            {
                parentID_ = value;
            }
        }

        public string Value
        {
            get
            {
                return value_;
            }
            set
            {
                value_ = value;
            }
        }

        /// <summary>
        /// Caller-supplied key, separate from ID; FindItem, ContainsItem and ItemExists match on it
        /// together with the item type.
        /// </summary>
        public int PrimaryKey
        {
            get
            {
                return primaryKey_;
            }
            set
            {
                primaryKey_ = value;
            }
        }

        public int ID
        {
            get
            {
                return id_;
            }

            set
            {
                id_ = value;
            }
        }
    }
    /// <summary>
    /// Term node; classes placed under it take the term's ID as their ParentID.
    /// </summary>
    public class OrgCenterTreeTermItem : OrgCenterTreeItem
    {
        public OrgCenterTreeTermItem(OrgCenterTreeItems tree)
            : base(tree)
        {
        }

       /// <summary>
       /// The term must already be in the tree: before that its ID is -1, so the class would get
       /// ParentID -1 and still look unadded.
       /// </summary>
       public void AddClass(OrgCenterTreeClassItem item)
        {
            try
            {
                ParentTree.AddItem(item, ID);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// Fixed label item whose text is set in the constructor; it holds no children of its own.
    /// </summary>
    public class OrgCenterTreeAddClassItem : OrgCenterTreeItem
    {
        public OrgCenterTreeAddClassItem(OrgCenterTreeItems tree)
            : base(tree)
        {
            Value = "Add New Class";
        }

        public override int ImageIndex
        {
            get
            {
                return 1;
            }
        }
    }

    public class OrgCenterTreeAddTermItem : OrgCenterTreeItem
    {
        public OrgCenterTreeAddTermItem(OrgCenterTreeItems tree)
            : base(tree)
        {
            Value = "Add Term/Semester/Quarter";
        }

        public override int ImageIndex
        {
            get
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Leaf node whose text comes from the caller; class items create one of these as their notes
    /// child.
    /// </summary>
    public class OrgCenterTreeClassNotesItem : OrgCenterTreeItem
    {
        public OrgCenterTreeClassNotesItem(OrgCenterTreeItems tree,string name)
            : base(tree)
        {
            Value = name;
        }

        public override int ImageIndex
        {
            get
            {
                return 4;
            }
        }
    }
    /// <summary>
    /// Folder node that stores its name apart from Value, so FolderName keeps the construction-time
    /// name even if Value is changed later.
    /// </summary>
    public class OrgCenterTreeFolder : OrgCenterTreeItem
    {
        string folderName_;
        OrgCenterTreeImages image_;
        public OrgCenterTreeFolder(OrgCenterTreeItems tree, string folderName, OrgCenterTreeImages image)
            : base(tree)
        {
            Value = folderName;
            folderName_ = folderName;
            Image = image;
        }

        /// <summary>
        /// Falls back to OrgCenterTreeImages.Folder when no image is given.
        /// </summary>
        public OrgCenterTreeFolder(OrgCenterTreeItems tree, string folderName)
            : this(tree, folderName, OrgCenterTreeImages.Folder)
        {
        }

        public OrgCenterTreeImages Image
        {
            set
            {
                image_ = value;
            }
            get
            {
                return image_;
            }
        }

        /// <summary>
        /// The icon index is the numeric value of the chosen OrgCenterTreeImages member, so the
        /// order of that enum decides which image is shown.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                return (int)image_;
            }
        }

        public string FolderName
        {
            get
            {
                return folderName_;
            }
        }
    }
    /// <summary>
    /// Class node that builds its notes and assignments children up front, but places them in the
    /// tree only once it has an ID itself.
    /// </summary>
    public class OrgCenterTreeClassItem : OrgCenterTreeItem
    {
        OrgCenterTreeClassNotesItem classNotesItem_;
        OrgCenterTreeAssignmentsFolder assignments_;
        /// <summary>
        /// Both children are tied to the same tree as the class, yet they are not added to it here,
        /// so at this point they still have ParentID -1 and ID -1.
        /// </summary>
        public OrgCenterTreeClassItem(OrgCenterTreeItems tree)
            : base(tree)
        {
            try
            {
                assignments_ = new OrgCenterTreeAssignmentsFolder(tree, "Assignments", OrgCenterTreeImages.Assignment);
                classNotesItem_ = new OrgCenterTreeClassNotesItem(tree,"Class Notes");
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        public OrgCenterTreeClassNotesItem ClassNotesFolder
        {
            get
            {
                return classNotesItem_;
            }
        }

        public OrgCenterTreeAssignmentsFolder AssignmentsFolder
        {
            get
            {
                return assignments_;
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Places the assignment directly under the class ID, beside the notes and assignments
        /// children, and not under the assignments folder's ID.
        /// </summary>
        public void AddAssignment(OrgCenterTreeAssignmentItem item)
        {
            try
            {
                ParentTree.AddItem(item, ID);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Called by AddItem right after this class gets its ID. With nothing else added in
        /// between, a class with ID 1005 yields notes at 1006 and assignments at 1007, both with
        /// ParentID 1005 and appended in that order.
        /// </summary>
        public override void AfterAddToTree()
        {
            try
            {
                ParentTree.AddItem(classNotesItem_, ID);
                ParentTree.AddItem(assignments_, ID);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
    }
    #endregion
}
