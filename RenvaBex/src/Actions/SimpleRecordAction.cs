/*
 * Describes an action on a record by its action type, record type and key, all kept as plain
 * settable values; the two-argument constructor allows only a new Term, which needs no parent key.
 */
using System;

namespace RenvaBex.Actions
{
	public class SimpleRecordAction:OrgCenterAction
	{
		public SimpleRecordAction()
		{
		}

		/// <summary>
		/// Accepts any combination of action and record type without checks.
		/// </summary>
		public SimpleRecordAction(OrgCenterRecordActionType actionType, 
			OrgCenterRecordType recordType,
			int key)
		{
			ActionType = actionType;
			RecordType = recordType;
			RecordKey = key;

		}

		/// <summary>
		/// Sets both values before checking them: (New, Term) passes with RecordKey left at 0,
		/// while New with any other record type, or any other action on a Term, throws.
		/// </summary>
		public SimpleRecordAction(OrgCenterRecordActionType actionType, 
			OrgCenterRecordType recordType)
		{
			ActionType = actionType;
			RecordType = recordType;

			// If this is a call to add an Item, the we need key for the parent item
			if((this.RecordType != OrgCenterRecordType.Term) ||
				(this.ActionType != OrgCenterRecordActionType.New))
			{
				throw new Exception("Cannot use this constructor except for adding a New Term. Must use the overloaded constructor and provide a key to the parent item");				
			}
		}

		protected OrgCenterRecordActionType actionType_;
		public OrgCenterRecordActionType ActionType
		{
			get
			{
				return this.actionType_;
			}
			set
			{
				this.actionType_ = value;
			}
		}


		protected OrgCenterRecordType recordType_;
		public OrgCenterRecordType RecordType
		{
			get
			{
				return this.recordType_;
			}
			set
			{
				this.recordType_ = value;
			}
		}


		protected int recordKey_;
		public int RecordKey
		{
			get
			{
				return this.recordKey_;
			}
			set
			{
				this.recordKey_ = value;
			}
		}
	}
}
