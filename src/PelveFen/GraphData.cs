/*
 * Pairs a live graph and a text readout with a list of recorded integers, and runs in one of two
 * modes. In write mode Add appends each new value to the list and pushes it to both displays. In
 * read mode FrontIndex, Next, Prev and Restart move a cursor over the recorded list and redraw the
 * displays from it. The _write flag decides which calls are allowed, and the Write and Read
 * setters keep the graph's SelectEnabled as its inverse.
 */
using System.Linq;
using System;
using System.Collections.Generic;

namespace PelveFen
{
    /// <summary>
    /// As a struct, copies share the same stored-values List but each copy has its own _frontindex
    /// and _write, so moving the cursor or switching mode on a copy is not seen by the original.
    /// </summary>
    public struct GraphData
    {
        public RealTimeGraph Graph;
        public RealTimeText Text;
        private List<int> _storedvalues;
        public int OrderIndex;
        /// <summary>
        /// Index of the recorded value shown in read mode; -1 until a position is set, which also
        /// makes Next stop at once on an empty list.
        /// </summary>
        private int _frontindex;
        private bool _write;

        /// <summary>
        /// WriteOnly picks the starting mode and defaults to true; the graph window is set to 30
        /// ticks, and graph selection is on only in read mode.
        /// </summary>
        public GraphData(int Min, int Max, int Intervals = 10, String Title = "", bool WriteOnly = true, int Pos = -1)
        {
            Text = new RealTimeText();
            Text.Title = Title;
            Graph = new RealTimeGraph();
            Graph.GraphBox.Range = new Interval(Min, Max);
            Graph.GraphBox.Intervals = Intervals;
	    Graph.GraphBox.TickCount = 30;
            Graph.Title = Title;
            Graph.Min = Min.ToString();
            Graph.Max = Max.ToString();
            Graph.Value = "";
            Graph.SelectEnabled = !WriteOnly;
            OrderIndex = Pos;
            _storedvalues = new List<int>();
            _write = WriteOnly;
	        _frontindex = -1;  
        }

        public List<int> StoredValues { get { return _storedvalues; } }

        public int FrontIndex 
	    {
	    get { return _frontindex;}
	    set {
                if (_write)
                {
                    throw new System.InvalidOperationException("Can not change value in WriteOnly mode");
                }
                // Valid range is 0 to Count - 1, so an empty list rejects every value.
                if(_storedvalues.Count() <= value || value < 0)
                {
                    throw new System.IndexOutOfRangeException();
                }
                Text.Value = _storedvalues.ElementAt(_frontindex = value).ToString();
                Graph.Value = Text.Value;
                // Rebuilds the visible window: the TickCount - 1 values before the new front are
                // pushed quietly, then the front value with Add. For value 5 and 30 ticks, i runs
                // from -24 to 4, giving 24 int.MinValue padding entries and then entries 0 to 4.
                for (int i= _frontindex - Graph.GraphBox.TickCount + 1; i < _frontindex ; i++)
                {
                    if (i < 0)
                    {
                        Graph.GraphBox.QuietAdd(int.MinValue);
                    }
                    else
                    {
                        Graph.GraphBox.QuietAdd(_storedvalues.ElementAt(i));
                    }
                }
                Graph.GraphBox.Add(_storedvalues.ElementAt(value));
	        }
        }

        public bool Write { 
            get { return _write; } 
            set 
            { 
                _write = value;  
                Graph.SelectEnabled = !value; 
            } 
        }
        public bool Read {
            get { return !_write; }
            set {
                _write = !value;  
                Graph.SelectEnabled = value;
            }
        }

        /// <summary>
        /// Jumps back to the first recorded value in either mode; ElementAt(0) throws when nothing
        /// has been recorded.
        /// </summary>
        public void Restart()
        {
            Graph.GraphBox.Empty();
            Graph.GraphBox.Add(_storedvalues.ElementAt(_frontindex = 0));
            Graph.Value = _storedvalues.ElementAt(0).ToString();
            Text.Value = Graph.Value;
        }

        public void Add(int value)
        {
            if (!_write)
            {
                throw new System.InvalidOperationException("Can not Write with ReadOnly data");
            }
            Graph.Value = value.ToString();
            Text.Value = value.ToString();
            Graph.GraphBox.Add(value);
            _storedvalues.Add(value);
        }
        public bool Next()
        {
            if (_write)
            {
                throw new System.InvalidOperationException("Can not Read with WriteOnly data");
            }
            // Stops at the last entry; with an empty list the starting -1 already meets this test,
            // so Next returns false.
            if (_frontindex >= _storedvalues.Count() - 1)
            {
                return false;
            }
            Graph.GraphBox.Add(_storedvalues.ElementAt(++_frontindex));
            Graph.Value = _storedvalues.ElementAt(_frontindex).ToString();
            Text.Value = Graph.Value;
            return true;
        }
        public bool Prev()
        {
            if (_write)
            {
                throw new System.InvalidOperationException("Can not Read with WriteOnly data");
            }
            if (_frontindex <= 0)
            {
                return false;
            }
            // Passes the entry at front - TickCount, or the int.MinValue padding that FrontIndex
            // pushes when that index is negative; for front 10 and 30 ticks it is the padding.
            if (_frontindex - Graph.GraphBox.TickCount < 0)
            {
                Graph.GraphBox.Remove(int.MinValue);
            }
            else
            {
                Graph.GraphBox.Remove(_storedvalues.ElementAt(_frontindex - Graph.GraphBox.TickCount));
            }
            Graph.Value = _storedvalues.ElementAt(--_frontindex).ToString();
            Text.Value = Graph.Value;
            return true;
        }
    }
}
