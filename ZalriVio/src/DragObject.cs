/*
 * Wraps an index into a fixed list of three task names and exposes it as an image index and as a
 * drag payload.
 */
using System;

namespace ZalriVio
{
    public class DragObject
    {
        public DragObject(int index)
        {
            this.index = index;
        }
        public object DragData
        {
            get 
            {
                // The payload is the name, the current time, then zero; an index outside 0 to 2
                // throws IndexOutOfRangeException here.
                object[] values = new object[3];
                values[0] = taskNames[index];
                values[1] = DateTime.Now;
                values[2] = 0;

                return values;
            }
        }
        public int ImageIndex
        {
            get
            {
                return index;
            }
        }
        private int index;
        string[] taskNames = { "Project", "Deliverable", "Task" };
    }
}
