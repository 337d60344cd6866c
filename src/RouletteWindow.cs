/*
 * Runs an always-on-top form that records roulette spins typed by the user and tracks user-defined
 * lines, each a set of wheel numbers with a threshold. Each accepted spin goes into mRawSpins and
 * updates a per-number SpinTracker. UpdateCalculations then derives each LineTracker's gap since
 * its last hit, its hit ratio and its on/off state, refreshes the grid bound to mLines and colours
 * the wheel display. The comment, lines and spins can be saved to and loaded from a plain text
 * format, and the lines and history can be printed across pages. A hashed license key read from
 * the registry decides whether saving, printing and more spins are enabled.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.Diagnostics;

namespace Roulette
{
	public class RouletteWindow : System.Windows.Forms.Form
	{
		#region variables

		#region Constants

		private const int mMaxFreeSpins = 150; // The maximum number of free spins allowed in demo mode

		private const string mTargetWebsite = @"www.wheeltally.example"; // The website to open whenever prompted to buy a license, etc.

		#endregion

		#region Win32

		// External methods for Focus Routines
		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
			int X, int Y, int cx, int cy, int uFlags);
		/// <summary>
		/// Flags for SetWindowPos: keep the current size and position and do not activate the
		/// window, so the call only changes Z-order.
		/// </summary>
		public const int SWP_NOSIZE = 0x0001;
		public const int SWP_NOMOVE = 0x0002;
		public const int SWP_NOACTIVATE = 0x0010;
		/// <summary>
		/// Passed as hWndInsertAfter, -1 places the window above all non-topmost windows.
		/// </summary>
		public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

		/// <summary>
		/// Used by the constructor after SetWindowPos to bring the new form to the foreground.
		/// </summary>
		[DllImport("user32", ExactSpelling=true, CharSet=CharSet.Auto)]
		public static extern int SetForegroundWindow(
			IntPtr hwnd
			);

		#endregion

		#region Utility Classes
		
		// Utility class for line tracker
		private class SpinTracker
		{
			/// <summary>
			/// How many times this number has come up, and the 1-based spin index of its most
			/// recent hit (0 if it has never come up).
			/// </summary>
			public int mNumSpins = 0;
			public int mLastMatch = 0;
		}

		// Utility class for line tracker and data grid
		private class LineTracker
		{

			/// <summary>
			/// Wheel numbers that count as a hit for this line, held as boxed RouletteValues and
			/// sorted when loaded from a file.
			/// </summary>
			public ArrayList mNumbers = new ArrayList();
			/// <summary>
			/// Threshold: the line is on once mSoFar reaches this many spins without a hit.
			/// </summary>
			public int mGreenOn = 0;
			/// <summary>
			/// Longest run of misses seen; UpdateCalculations only raises it, while
			/// FullHighCountCalculation rebuilds it from the whole history.
			/// </summary>
			public int mHighestCount = 0;
			/// <summary>
			/// Hits on the line's numbers divided by total spins, or 0 when there are no spins.
			/// </summary>
			public float mRatio = 0;
			/// <summary>
			/// Spins since the last hit on any of the line's numbers.
			/// </summary>
			public int mSoFar = 0;
			public bool mLineOn = false;
			public bool mTableOn = true;
			/// <summary>
			/// The public properties below are what the data grid binds to by name; see the
			/// MappingName values in SetupDataGrid.
			/// </summary>
			public bool LineOn
			{
				get { return mLineOn; }
			}
			public bool TableOn
			{
				get { return mTableOn; }
				// Raises the static DataChanged so the form can recolour the wheel as soon as a
				// line's table flag is toggled.
				set
				{
					mTableOn = value;
					if (DataChanged != null) DataChanged();
				}
			}
			public int HighCount
			{
				get { return mHighestCount; }
			}
			public int GreenOn
			{
				get { return mGreenOn; }
			}
			public int SoFar
			{
				get { return mSoFar; }
			}
			public string Ratio
			{
				get
				{
					// Shown as one hit every N spins: 3 hits in 12 spins gives mRatio 0.25, then 1
					// / 0.25, shown as "1 : 4.000"; with no hits the text is "1 : inf".
					if (mRatio <= 0) return "1 : inf";
					return String.Format("1 : {0:f3}", 1.0f/mRatio);
				}
			}

			public string Numbers
			{
				get
				{
					// Joins the line's numbers with ", " using the wheel labels, e.g. RV_5 and
					// RV_00 give "5, 00".
					int num = mNumbers.Count;
					string s = "";
					for (int i = 0; i < num; i++)
					{
						if (i != 0) s += ", ";
						s += RouletteWindow.GetRouletteString((RouletteWindow.RouletteValues)mNumbers[i]);
					}
					return s;
				}
			}
			public delegate void TableDataChanged();
			/// <summary>
			/// Static, so one handler hears toggles from every LineTracker; SetupDataGrid
			/// subscribes Table_DataChanged to it.
			/// </summary>
			public static event TableDataChanged DataChanged;
		}

		// Read-only data grid column that draws its text centered
		public class DataGridTextViewColumn : System.Windows.Forms.DataGridColumnStyle
		{
			/// <summary>
			/// Editing is disabled entirely: ReadOnly is fixed, Abort and Edit do nothing and
			/// Commit reports success without writing.
			/// </summary>
			public override bool ReadOnly
			{
				get { return true; }
			}
			protected override void Abort(int rowNum)
			{

			}
			protected override bool Commit(
				CurrencyManager dataSource, int rowNum)
			{
				return true;
			}
			protected override void Edit(System.Windows.Forms.CurrencyManager source, 
				int rowNum, 
				System.Drawing.Rectangle bounds, 
				bool readOnly, 
				string instantText, 
				bool cellIsVisible)
			{}
			/// <summary>
			/// Size queries return zero, so row height and width come from the grid and from the
			/// Width set in SetupDataGrid.
			/// </summary>
			protected override int GetMinimumHeight()
			{
				return 0;
			}
			protected override int GetPreferredHeight(
				Graphics g, object value)
			{
				return 0;
			}
			protected override Size GetPreferredSize(
				Graphics g, object value)
			{
				return new Size(0, 0);
			}
			/// <summary>
			/// Both shorter Paint overloads forward to the alignToRight overload, and the brushes
			/// passed in are ignored.
			/// </summary>
			protected override void Paint(Graphics g, 
				Rectangle bounds, 
				CurrencyManager source, 
				int rowNum)
			{
				Paint(g, bounds, source, rowNum, false);
			}
			protected override void Paint(Graphics g, 
				Rectangle bounds, 
				CurrencyManager source, 
				int rowNum, 
				Brush backBrush, 
				Brush foreBrush, 
				bool alignToRight)
			{
				Paint(g, bounds, source, rowNum, alignToRight);
			}
			protected override void Paint(
				Graphics g, 
				Rectangle bounds,
				CurrencyManager source,
				int rowNum,
				bool alignToRight)
			{
				// Reads the bound property (e.g. HighCount) for this row; a null or DBNull value
				// shows NullText instead.
				object objVal = GetColumnValueAtRow(source, rowNum);
				string s;
				if (objVal==null || objVal==Convert.DBNull)
				{
					s = this.NullText;
				}
				else
				{
					s = objVal.ToString();
				}
				// Colours come from the table style rather than from the caller's brushes, and
				// alignToRight is not used: the text is always centred.
				Brush backBrush = new SolidBrush(
					this.DataGridTableStyle.BackColor);
				Brush foreBrush = new SolidBrush(
					this.DataGridTableStyle.ForeColor);
				g.FillRectangle(backBrush, bounds);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				g.DrawString(s, this.DataGridTableStyle.DataGrid.Font,
					foreBrush, bounds, sf);
			}
		}	
		#endregion

		#region Roulette Values

		/// <summary>
		/// Members 1 to 36 equal their own numbers, so casting an int from 1 to 36 gives the
		/// matching value; RV_0 is 37, RV_00 is 38 and NumValues (39) sizes mTrackers, so index 0
		/// holds no tracker.
		/// </summary>
		public enum RouletteValues {
			RV_1 = 1,
			RV_2,
			RV_3,
			RV_4,
			RV_5,
			RV_6,
			RV_7,
			RV_8,
			RV_9,
			RV_10,
			RV_11,
			RV_12,
			RV_13,
			RV_14,
			RV_15,
			RV_16,
			RV_17,
			RV_18,
			RV_19,
			RV_20,
			RV_21,
			RV_22,
			RV_23,
			RV_24,
			RV_25,
			RV_26,
			RV_27,
			RV_28,
			RV_29,
			RV_30,
			RV_31,
			RV_32,
			RV_33,
			RV_34,
			RV_35,
			RV_36,
			RV_0,
			RV_00,
			NumValues
		};

		/// <summary>
		/// Turns a value into its wheel label: RV_0 gives "0", RV_00 gives "00" and the others give
		/// their number, e.g. RV_17 gives "17".
		/// </summary>
		static public string GetRouletteString(RouletteValues val)
		{
			switch (val)
			{
				case RouletteValues.RV_0:
					return "0";
				case RouletteValues.RV_00:
					return "00";
				default:
					return ((int)val).ToString(); 
			}
		}

		/// <summary>
		/// Inverse of GetRouletteString; any other text goes through Convert.ToInt32, which throws
		/// on non-numeric input, and the result is not range-checked here, while AddSpin rejects
		/// anything outside 1 to 38.
		/// </summary>
		static public RouletteValues GetRouletteValue(string str)
		{
			if ("00".Equals(str)) return RouletteValues.RV_00;
			if ("0".Equals(str)) return RouletteValues.RV_0;
			return (RouletteValues)Convert.ToInt32(str);
		}

		#endregion
		
		#region Spins and Lines

		// This section holds all routines for managing spins and lines.

		// Undo Spin information
		private bool mUndoAvailable = false;
		/// <summary>
		/// Holds the previous counts of the one tracker changed by the latest AddSpin, so only a
		/// single step can be undone.
		/// </summary>
		private SpinTracker mUndoTracker = new SpinTracker();
	
		// Array representing current roulette displays
		// Nothing is represented by a null
		private SpinTracker[] mTrackers = new SpinTracker[(int)RouletteValues.NumValues];

		// Stack array representing main results

		private int mTotalSpins = 0;
		/// <summary>
		/// Every spin in the order it was entered, as boxed RouletteValues; mTotalSpins mirrors its
		/// Count.
		/// </summary>
		private ArrayList mRawSpins = new ArrayList();

		// Representation of all available spin lines
		private LineTracker[] mLines = new LineTracker[0];

		// Resets all spins and settings
		private void ResetData()
		{
			mTotalSpins = 0;
			mRawSpins.Clear();

			// mLines gets a new empty array, so the grid has to be bound again, which
			// ResetDataGrid does.
			mLines = new LineTracker[0];
			// Clearing the comment raises TextChanged and sets Dirty, which is why Dirty is
			// cleared further down.
			mCommentText.Text = "";
			ResetDataGrid();
		
			// Fresh SpinTrackers replace all per-number counts; index 0 is skipped because no
			// RouletteValues member has the value 0.
			for (int i = 1; i < (int)RouletteValues.NumValues; i++) mTrackers[i] = new SpinTracker();

			UndoAvailable = false;
			Dirty = false;
			UpdateCalculations();
		}

		// Adds a new spin
		private void AddSpin(RouletteValues val) { AddSpin(val, true); }

		// Addspin with Play Sound Parameter 
		// useful for multiple spin addition where only one play is desired at the end
		private void AddSpin(RouletteValues val, bool fullProcess)
		{
			// Accepts 1 to 38 only; anything else throws, and mSpinText_KeyDown reports that as an
			// invalid number.
			if ((int)val < 1 || (int)val >= (int)RouletteValues.NumValues)
				throw new ArgumentOutOfRangeException("val");
			// Trial cap: once mMaxFreeSpins spins exist in trial mode, the spin is refused, and OK
			// on the warning opens the purchase site.
			if (fullProcess && !FullVersion && mTotalSpins >= mMaxFreeSpins)
			{
				DialogResult res = MessageBox.Show(this, @"Sorry, the trial version is limited to " + mMaxFreeSpins + " spins.  Please purchase a license key at " + mTargetWebsite + ".", @"Trial Version!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				if (res == DialogResult.OK)
				{
					OpenExternalSite(mTargetWebsite);
				}
				return;
			}
			// Spin indexes are 1-based: after the add, mTotalSpins is the index of this spin, and
			// it becomes mLastMatch.
			mRawSpins.Add(val);
			mTotalSpins = mRawSpins.Count;

			SpinTracker st = mTrackers[(int)val];
			// The tracker's previous counts are saved before they change so that UndoSpin can
			// restore them.
			mUndoTracker.mNumSpins = st.mNumSpins;
			mUndoTracker.mLastMatch = st.mLastMatch;
			UndoAvailable = true;
			st.mNumSpins++;
			st.mLastMatch = mTotalSpins;
			// Update all information
			if (fullProcess)
				UpdateCalculations(true);
			Dirty = true;
		}


		// Adds a line
		private void AddLine()
		{
			// Opens the line editor; a line is added only on OK, with a positive GreenOn and at
			// least one selected number.
			LineDialog dialog = new LineDialog();
			DialogResult result = dialog.ShowDialog(this);
			if (result == DialogResult.OK) 
			{
				ArrayList sel = dialog.Selections;
				int num = dialog.GreenOn;
				if (num > 0 && sel.Count > 0)
				{
					LineTracker tracker = new LineTracker();
					tracker.mNumbers = sel;
					tracker.mGreenOn = num;
					AddLineTracker(tracker);
					
				}
			}
		}
		
		// Adds a line after being made
		private void AddLineTracker(LineTracker tracker) { AddLineTracker(tracker, true); }

		// Adds a line but can turn off the updating of the data grid
		private void AddLineTracker(LineTracker tracker, bool resetGrid)
		{
			// mLines is a fixed-size array, so adding a line copies it into an array one slot
			// larger; the grid stays bound to the old array until ResetDataGrid binds it again.
			LineTracker[] nl = new LineTracker[mLines.Length+1];
			for (int i = 0; i < mLines.Length; i++)
				nl[i] = mLines[i];
			nl[nl.Length-1] = tracker;
			mLines = nl;
			// LoadFile passes false and binds the grid once after all lines are read.
			if (resetGrid)
				ResetDataGrid();
			// Only the new line's highest count is rebuilt from the full history; the existing
			// lines keep their values.
			FullHighCountCalculation(mLines.Length-1);
			// Update Display
			UpdateCalculations();
			Dirty = true;
		}

		// Edits a current line
		private void EditLine()
		{
			// CurrentRowIndex is -1 when no row is current, and then nothing happens.
			int row = mDataGrid.CurrentRowIndex;
			if (row >= 0)
			{
				LineDialog ld = new LineDialog();
				ld.GreenOn = mLines[row].mGreenOn;
				ld.Selections = mLines[row].mNumbers;
				DialogResult result = ld.ShowDialog(this);
				if (result == DialogResult.OK) 
				{
					ArrayList sel = ld.Selections;
					int num = ld.GreenOn;
					if (num > 0 && sel.Count > 0)
					{
						mLines[row].mGreenOn = num;
						mLines[row].mNumbers = sel;
						// The numbers may have changed, so the highest count is rebuilt from the
						// whole spin history before the display refresh.
						FullHighCountCalculation(row);
						// Update Display
						UpdateCalculations();
						Dirty = true;
					}
				}
			}
		}

		// Removes current line and resets data grid
		private void RemoveLine()
		{
			int row = mDataGrid.CurrentRowIndex;
			mSpinText.Focus();
			if (row >= 0)
			{
				// Copies every line except the selected row into an array one shorter, keeping
				// their order; the other lines' counts stay as they were.
				LineTracker[] nl = new LineTracker[mLines.Length-1];
				int cur = 0;
				for (int i = 0; i < mLines.Length; i++)
				{
					if (i != row)
					{
						nl[cur] = mLines[i];
						cur++;
					}
				}
				mLines = nl;
				ResetDataGrid();
				UpdateCalculations();
				Dirty = true;
			}
		}

		// Resets the data grid
		private void ResetDataGrid()
		{
			// Binds the array itself; the table style's MappingName matches the array type's name,
			// so the custom columns apply to it.
			mDataGrid.DataSource = mLines;
			mDataGrid.Invalidate();
			ResetButtons();
		}

		private void ResetButtons()
		{
			// Edit and Remove are enabled only when the current row points to an existing line.
			int row = mDataGrid.CurrentRowIndex;
			if (row >= 0 && row < mLines.Length)
			{
				mEditLineButton.Enabled = true;
				mRemoveLineButton.Enabled = true;
			}
			else
			{
				mEditLineButton.Enabled = false;
				mRemoveLineButton.Enabled = false;
			}

		}

		// Undoes the last spin
		private void UndoSpin()
		{
			// Removes the newest spin and restores the counts saved by the last AddSpin; the undo
			// button is then disabled, so a second undo needs another spin first.
			RouletteValues val = (RouletteValues)mRawSpins[mRawSpins.Count-1];
			mRawSpins.RemoveAt(mRawSpins.Count-1);
			mTotalSpins = mRawSpins.Count;
			SpinTracker st = mTrackers[(int)val];
			st.mNumSpins = mUndoTracker.mNumSpins;
			st.mLastMatch = mUndoTracker.mLastMatch;
			UndoAvailable = false;
			// Removing a spin can shorten a run of misses, so every line's highest count is
			// rebuilt from the remaining history.
			FullHighCountCalculation();
			UpdateCalculations();
			Dirty = true;
		}

		// This is the primary routine for updating the spin history calculations
		private void UpdateCalculations()
		{
			// Runs without audio; only AddSpin with full processing asks for the sound.
			UpdateCalculations(false);
		}

		// Updates calculations with optional play audio flag parameter
		private void UpdateCalculations(bool playAudio)
		{
			// Total Spins update
			mTotalText.Text = @"Total Spins: " + mTotalSpins;

			// Last spin update
			string lastSpins = "Last 10 spins: ";
			int i;
			// Walks backwards from the newest spin, so the label lists up to ten spins newest
			// first; with 3 spins it shows spin 3, then 2, then 1.
			for (i = 1; i <= 10 && i <= mTotalSpins; i++)
			{
				if (i != 1) lastSpins += ", ";
				lastSpins += GetRouletteString((RouletteValues)mRawSpins[mTotalSpins-i]);
			}
			mLastSpinsText.Text = lastSpins;

			// Calculate Line information
			bool newLine = false;
			int num = mLines.Length;
			for (i = 0; i < num; i++)
			{
				LineTracker line = mLines[i];
				// Compute statistics
				int numSpins = 0;
				int lastMatch = 0;
				// Adds up the hits over the line's numbers and keeps the latest hit index among
				// them.
				foreach (RouletteValues val in line.mNumbers)
				{
					SpinTracker tracker = mTrackers[(int)val];
					numSpins += tracker.mNumSpins;
					if (tracker.mLastMatch > lastMatch) lastMatch = tracker.mLastMatch;
				}
				// Gap since the line last hit: 12 spins with the latest hit at spin 9 gives SoFar
				// 3, and a line that has never hit has SoFar equal to the total.
				line.mSoFar = mTotalSpins-lastMatch;
				line.mRatio = 0;
				if (mTotalSpins > 0) line.mRatio = (float)numSpins / mTotalSpins;
				// Check if line qualifies
				bool lineOn = line.mSoFar >= line.mGreenOn;
				// The sound is wanted only when a line switches from off to on during this update,
				// not while it stays on.
				if (lineOn && !line.mLineOn)
				{
					newLine = true;
				} 
				line.mLineOn = lineOn;
				// Running maximum of the gap; it never drops here, which is why undo and edits
				// call FullHighCountCalculation instead.
				if (line.mSoFar > line.mHighestCount) line.mHighestCount = line.mSoFar;
			}
			// Refresh makes the grid read the changed LineTracker properties again.
			mDataGrid.Refresh(); 
			ResetDisplay();
			if (newLine)
				if (playAudio) PlaySound();
		}

		// Full high count calculation
		private void FullHighCountCalculation()
		{
			// Rebuilds the highest count for every line.
			for (int i = 0; i < mLines.Length; i++) FullHighCountCalculation(i);
		}

		// Full high count calculation, for a given line index
		private void FullHighCountCalculation(int index)
		{
			LineTracker line = mLines[index];
			int cnt = 0;
			int high = 0;
			// Replays the whole history, counting consecutive misses and resetting on each hit:
			// spins 5, 7, 5, 9, 9 for a line of {5} give counts 0, 1, 0, 1, 2, so the high is 2.
			foreach (RouletteValues val in mRawSpins)
			{
				if (line.mNumbers.Contains(val))
				{
					cnt = 0;
				} else {
					cnt++;
				}
				if (cnt > high) high = cnt;
			}
			line.mHighestCount = high;
		}

		// Updates displayed roulette wheel
		private void ResetDisplay()
		{
			// The wheel is recoloured from scratch each time.
			mRouletteDisplay.ClearSelection();

			foreach (LineTracker line in mLines)
			{
				// Only lines that are both on and enabled for the table are shown.
				if (line.mTableOn && line.mLineOn)
				{
					foreach (RouletteValues val in line.mNumbers)
					{
						// A number already marked by an earlier shown line turns yellow to show
						// the overlap; otherwise it is green.
						if (mRouletteDisplay.IsSelected(val))
							mRouletteDisplay.AddSelection(val, Color.Yellow);
						else 
							mRouletteDisplay.AddSelection(val, Color.Green);
					}
				}
			}
			mRouletteDisplay.Invalidate();
		}

		// Undo Available Accessors
		private bool UndoAvailable
		{
			get { return mUndoAvailable; }
			set 
			{
				// Keeps the undo button's enabled state in step with the flag.
				mUndoAvailable = value;
				mUndoButton.Enabled = mUndoAvailable;
			}
		}

		#endregion

		#region Data Grid

		// This sets up the data grid and prepares it for output
		private void SetupDataGrid()
		{
			// Format for columns of data grid
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// The DataGrid matches table styles by MappingName; using the runtime type name of the
			// bound LineTracker array makes this style apply to it.
			tableStyle.MappingName = mLines.GetType().Name;
			DataGridBoolColumn boolColumn = null;
			DataGridTextViewColumn textColumn = null;

			// Column order matters: mDataGrid_Click treats column index 1 as the TableOn checkbox.
			boolColumn = new DataGridBoolColumn();
			boolColumn.MappingName = "LineOn";
			boolColumn.Width = 60;
			boolColumn.Alignment = HorizontalAlignment.Center;
			boolColumn.ReadOnly = true;
			boolColumn.HeaderText = "Success";
			tableStyle.GridColumnStyles.Add(boolColumn);

			// Marked read-only so the grid does not toggle the value itself; clicks are handled in
			// mDataGrid_Click, which flips TableOn.
			boolColumn = new DataGridBoolColumn();
			boolColumn.MappingName = "TableOn";
			boolColumn.Width = 75;				
			boolColumn.Alignment = HorizontalAlignment.Center;			
			boolColumn.AllowNull = false;
			boolColumn.ReadOnly = true;
			boolColumn.HeaderText = "Table On/Off";
			tableStyle.GridColumnStyles.Add(boolColumn);

			// Each MappingName must match a public LineTracker property.
			textColumn = new DataGridTextViewColumn();
			textColumn.MappingName = "HighCount";
			textColumn.Width = 90;				
			textColumn.Alignment = HorizontalAlignment.Center;
			textColumn.ReadOnly = true;
			textColumn.HeaderText = "Highest Count";
			tableStyle.GridColumnStyles.Add(textColumn);

			textColumn = new DataGridTextViewColumn();
			textColumn.MappingName = "Ratio";
			textColumn.Width = 75;				
			textColumn.Alignment = HorizontalAlignment.Center;
			textColumn.ReadOnly = true;
			textColumn.HeaderText = "Ratio";
			tableStyle.GridColumnStyles.Add(textColumn);

			textColumn = new DataGridTextViewColumn();
			textColumn.MappingName = "GreenOn";
			textColumn.Width = 60;
			textColumn.Alignment = HorizontalAlignment.Center;
			textColumn.ReadOnly = true;
			textColumn.HeaderText = "Green On";
			tableStyle.GridColumnStyles.Add(textColumn);

			textColumn = new DataGridTextViewColumn();
			textColumn.MappingName = "SoFar";
			textColumn.Width = 60;
			textColumn.Alignment = HorizontalAlignment.Center;
			textColumn.ReadOnly = true;
			textColumn.HeaderText = "So Far";
			tableStyle.GridColumnStyles.Add(textColumn);

			textColumn = new DataGridTextViewColumn();
			textColumn.MappingName = "Numbers";
			textColumn.Width = 217;
			textColumn.Alignment = HorizontalAlignment.Center;
			textColumn.ReadOnly = true;
			textColumn.HeaderText = "Numbers";
			tableStyle.GridColumnStyles.Add(textColumn);

			mDataGrid.TableStyles.Add(tableStyle);
			// Binds the grid once the style is registered.
			ResetDataGrid();

			LineTracker.DataChanged += new LineTracker.TableDataChanged(Table_DataChanged);
		}

		#endregion

		#region Dirty Flag

		/// <summary>
		/// Set by changes to spins, lines or the comment; cleared by a successful save, by
		/// ResetData and at the end of a load.
		/// </summary>
		private bool mDirty = false;

		private bool Dirty 
		{
			get { return mDirty; }
			set { mDirty = value; }
		}

		#endregion

		#region File Menu

		// Information about previously saved file
		private string mLastSaveFile = "";

		/// <summary>
		/// Path of the last file opened or saved; while it is empty, Save goes on to Save As.
		/// </summary>
		private string LastSaveFile 
		{
			get { return mLastSaveFile; }
			set { mLastSaveFile = value; }
		}
		
		// Checks dirty flag and prompts for File save if needed
		private bool CheckDirty()
		{
			// Returns true when the caller may discard the current data. Trial mode cannot save,
			// so it never prompts; otherwise No discards, Cancel stops, and Yes returns whether
			// the save worked.
			if (!FullVersion || !Dirty) return true;
			DialogResult result = MessageBox.Show(this, "You have made changes.  Would you like to save?", "Save?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.No) return true;
			if (result == DialogResult.Cancel) return false;
			return Save();
		}

		// New
		private bool New()
		{
			if (CheckDirty()) 
			{
				ResetData();
				return true;
			}
			return false;
		}

		// Save
		private bool Save()
		{
			if (LastSaveFile.Length > 0)
			{
				return SaveFile(LastSaveFile);
			} else 
			{
				return SaveAs();
			}
		}

		// Save As
		private bool SaveAs()
		{
			// Only a confirmed path is remembered; cancelling leaves LastSaveFile as it was and
			// returns false, which makes CheckDirty stop the close or reset.
			SaveFileDialog save = new SaveFileDialog();
			save.Filter = @"rou files (*.rou)|*.rou|All files (*.*)|*.*";
			save.FilterIndex = 1;
			save.RestoreDirectory = true;
			if (save.ShowDialog(this) == DialogResult.OK)
			{
				LastSaveFile = save.FileName;
				return SaveFile(LastSaveFile);
			}
			return false;
		}

		// Open
		private bool Open()
		{
			if (CheckDirty()) 
			{
				OpenFileDialog open = new OpenFileDialog();
				open.Filter = @"rou files (*.rou)|*.rou|All files (*.*)|*.*";
				open.FilterIndex = 1;
				open.RestoreDirectory = true;
				if (open.ShowDialog(this) == DialogResult.OK)
				{
					// Remembered before loading so a later Save writes back to the same file.
					LastSaveFile = open.FileName;
					LoadFile(LastSaveFile);
					return true;
				}
			}
			return false;
		}

		// Saves current file, false if it could not
		private bool SaveFile(string name)
		{
			try
			{
				// Format: a comment: line, then one line: entry for each line as GreenOn, a dash
				// and the numbers each followed by a comma, then one spin label per line in order;
				// e.g. GreenOn 3 with 5 and 00 gives "line:3-5,00,".
				StreamWriter sw = new StreamWriter(name);
				sw.WriteLine(@"comment:" + mCommentText.Text);
				for (int i = 0; i < mLines.Length; i++)
				{
					string line = "";
					foreach (RouletteValues val in mLines[i].mNumbers)
					{
						line += GetRouletteString(val) + ",";
					}
					sw.WriteLine("line:" + mLines[i].mGreenOn + "-" + line);
				}
				foreach (RouletteValues val in mRawSpins) 
				{
					sw.WriteLine(RouletteWindow.GetRouletteString(val));
				}
				sw.Close();
				Dirty = false; // Mark as saved			
				return true;
			}
			catch (Exception) {
				// Any write failure is reported and returns false, leaving Dirty unchanged.
				MessageBox.Show(this, "File save error.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		// Loads current file
		private void LoadFile(string name)
		{
			// Clears everything first, so a file that fails partway leaves only what was read
			// before the failure.
			ResetData();
			try
			{
				StreamReader reader = new StreamReader(name);
				string text = reader.ReadLine();
				while (text != null)
				{
					// Lines are trimmed before matching, which also strips leading and trailing
					// spaces from the comment.
					text = text.Trim(); 
					if (text.StartsWith(@"comment:"))
					{
						string comment = text.Substring("comment:".Length);
						mCommentText.Text = comment;
					} else if (text.StartsWith(@"line:"))
					{
						string line = text.Substring("line:".Length);
						LineTracker tracker = new LineTracker();
						// Splits "3-5,00," into GreenOn 3 and the number list; empty pieces, such
						// as the one after the trailing comma, are skipped.
						string[] data1 = line.Split(new Char[] { '-' });
						tracker.mGreenOn = Convert.ToInt32(data1[0]);
						string[] data2 = data1[1].Split(new Char[] { ',' });
						for (int i = 0; i < data2.Length; i++)
						{
							if (data2[i].Length > 0) tracker.mNumbers.Add(RouletteWindow.GetRouletteValue(data2[i]));
						}
						// Sorting uses the enum's numeric order, so 0 and 00 (37 and 38) land
						// after 36.
						tracker.mNumbers.Sort();
						AddLineTracker(tracker, false);
				
					} else
					{
						// Any other line is read as a spin; lines that don't parse or fall outside
						// 1 to 38 are skipped without a message. Passing false skips the per-spin
						// refresh and sound, and the totals are recomputed once after the loop.
						try
						{	
							RouletteValues val = RouletteWindow.GetRouletteValue(text);
							AddSpin(val, false);
						}
						catch (Exception) {}
					}
					text = reader.ReadLine();
				}
				reader.Close();
				
			}
			catch (Exception) {
				MessageBox.Show(this, "File load error.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// These run even after a load error, so the display matches whatever was read.
			FullHighCountCalculation();
			UpdateCalculations();
			ResetDataGrid();
			Dirty = false; // Mark as having not been changed since load
		}
		#endregion
		#region License

		private bool mFullVersion = false;
		private bool FullVersion
		{
			get { return mFullVersion; }
		}
		private bool CheckLicense(string name, string key)
		{
			// Expects a trimmed key of 23 characters, read as four five-character groups at
			// offsets 0, 6, 12 and 18.
			if (key.Trim().Length != 23) return false;

			string origkey = key;
			string licensekey = 		origkey.Trim().Substring(0, 5);
			string daykey = 		origkey.Trim().Substring(6, 5);
			string monthkey = 	origkey.Trim().Substring(12, 5);
			string yearkey = 	origkey.Trim().Substring(18, 5);
			
			SHA1 sha = new SHA1Managed();
			
			string token = "";
			string hstring = "";
			byte[] bytes = null;
			byte[] hash = null;

			int day = -1;
			int mon = -1;
			int yea = -1;
			// The name is matched ignoring case and surrounding spaces: it is lowercased and
			// trimmed, wrapped in fixed text, hashed with SHA-1 and Base64-encoded, and the first
			// group must be a prefix of that encoding.
			token = name.Trim().ToLower();
			
			bytes = System.Text.Encoding.UTF8.GetBytes("NAME_SALT_PREFIX" + token + "NAME_SALT_SUFFIX");
			hash = sha.ComputeHash(bytes);
			hstring = Convert.ToBase64String(hash);
			
			if (!hstring.StartsWith(licensekey)) return false;
			
			// Day, month and year are each found by trying every candidate, hashing it the same
			// way and stopping at the first one whose encoding starts with the matching group; if
			// none matches, the key is rejected.
			for (int d = 1; d <= 31; d++) 
			{
				token = d.ToString();
				bytes = System.Text.Encoding.UTF8.GetBytes("DAY_SALT_PREFIX" + token + "DAY_SALT_SUFFIX");
				hash = sha.ComputeHash(bytes);
				hstring = Convert.ToBase64String(hash);
			
				if (hstring.StartsWith(daykey)) 
				{
					day = d;
					break;
				}
			}
			if (day == -1) return false;
				
			for (int m = 1; m <= 12; m++) 
			{
				token = m.ToString();
				bytes = System.Text.Encoding.UTF8.GetBytes("MONTH_SALT_PREFIX" + token + "MONTH_SALT_SUFFIX");
				hash = sha.ComputeHash(bytes);
				hstring = Convert.ToBase64String(hash);
			
				if (hstring.StartsWith(monthkey)) 
				{
					mon = m;
					break;
				}
			}
			if (mon == -1) return false;
				
			for (int y = 2000; y <= 2500; y++) 
			{
				token = y.ToString();
				bytes = System.Text.Encoding.UTF8.GetBytes("YEAR_SALT_PREFIX" + token + "YEAR_SALT_SUFFIX");
				hash = sha.ComputeHash(bytes);
				hstring = Convert.ToBase64String(hash);
			
				if (hstring.StartsWith(yearkey)) 
				{
					yea = y;
					break;
				}
			}
			if (yea == -1) return false;

			// The name and key are written to the registry once they decode, before the expiry
			// test, so an expired key is still stored and checked again at the next start.
			StoreNameKey(name, key);

			// Valid through the last second of the decoded day, compared against local time.
			DateTime expires = new DateTime(yea, mon, day, 23, 59, 59);
			if (expires >= DateTime.Now)
			{
				// Unlocks saving, printing and the extra help items, and disables the license
				// menu.
				mFullVersion = true;
				mLicenseObtain.Enabled = false;
				mLicenseEnable.Enabled = false;
				mLicenseMenu.Enabled = false;
				mFileSave.Enabled = true;
				mFileSaveAs.Enabled = true;
				mFilePageSetup.Enabled = true;
				mFilePrintPreview.Enabled = true;
				mFilePrint.Enabled = true;
				mHelpFAQ.Enabled = true;
				mHelpManual.Enabled = true;
				mHelpMoreSystems.Enabled = true;
				return true;
			} else
			{
				DialogResult res = MessageBox.Show(this, @"Your license key has expired.  Please purchase a new license key at " + mTargetWebsite + ".", @"License expired!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				
				if (res == DialogResult.OK)
				{
					OpenExternalSite(mTargetWebsite);
				}
				return false;
			}
			
		}
		private void StoreNameKey(string name, string key)
		{
			// Opens a subkey under HKEY_LOCAL_MACHINE, creating it if absent; LoadNameKey,
			// SetupAudio and ToggleAudio use the same path.
			RegistryKey reg = Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey("ValneRel.com").CreateSubKey("Valnerel 2.0");
			reg.SetValue("name", name);
			reg.SetValue("key", key);
		}
		private void LoadNameKey(ref string name, ref string key)
		{
			RegistryKey reg = Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey("ValneRel.com").CreateSubKey("Valnerel 2.0");
			object obj = reg.GetValue("name");
			// Values missing from the registry leave the caller's defaults, which the constructor
			// sets to empty strings and CheckLicense then rejects by length.
			if (obj != null) name = obj as string; 
			obj = reg.GetValue("key");
			if (obj != null) key = obj as string;
		}

		private void OpenExternalSite(string address)
		{
			Process.Start(address);
		}

		private void mLicenseEnable_Click(object sender, System.EventArgs e)
		{
			EnableDialog ld = new EnableDialog();
			DialogResult result = ld.ShowDialog(this);
			if (result == DialogResult.OK) 
			{
				// The result is not used here; a successful check updates the menus itself.
				CheckLicense(ld.NameString, ld.KeyString);
			}
		}

		#endregion
		
		#region Printing

		// Print variables
		private PrintDocument mPrintDoc = new PrintDocument();
		/// <summary>
		/// Shared with PageSetup, so margin and orientation changes apply to the next preview or
		/// print.
		/// </summary>
		private PageSettings mPageSettings = new PageSettings();
		private PrinterSettings mPrinterSettings = new PrinterSettings();

		// Print Options
		private bool mPrintHistory = true;

		// Implemented printing functions
		private void InitPrinting()
		{
			// Setup default page settings
			mPrintDoc.DefaultPageSettings = mPageSettings;
			// Print Begin Event
			mPrintDoc.BeginPrint += new PrintEventHandler(mPrintDoc_BeginPrint);
			// Print Page Event
			mPrintDoc.PrintPage += new PrintPageEventHandler(mPrintDoc_PrintPage);
		}

		// Print information control variables
		private bool mPrintDetailsComplete = false;
		/// <summary>
		/// Progress counters carried across PrintPage calls, since each call draws one page;
		/// BeginPrint sets them back to zero.
		/// </summary>
		private int mPrintLinesComplete = 0;
		private int mPrintSpinsComplete = 0;
		private int mPrintPage = 0;

		// Display page setup dialog

		private void PageSetup()
		{
			PageSetupDialog psd = new PageSetupDialog();
			psd.PageSettings = mPageSettings;
			psd.PrinterSettings = mPrinterSettings;
			psd.AllowOrientation = true;
			psd.AllowMargins = true;
			psd.ShowDialog(this);
		}

		// Display Print Options
		private void PrintOptions()
		{
			PrintOptions po = new PrintOptions();
			po.PrintSpinHistory = mPrintHistory;
			// The option changes only on OK.
			if (po.ShowDialog(this) == DialogResult.OK)
			{
				mPrintHistory = po.PrintSpinHistory;
			}
		}

		// Display Print Preview
		private void PrintPreview()
		{
			// The preview renders through mPrintDoc's events, so BeginPrint resets progress and a
			// later Print starts again from page 1.
			PrintPreviewDialog ppd = new PrintPreviewDialog();
			ppd.Document = mPrintDoc;
			ppd.ShowDialog(this);
		}

		// Begin printing
		private void Print()
		{
			PrintDialog pd = new PrintDialog();
			pd.Document = mPrintDoc;
			if (pd.ShowDialog(this) == DialogResult.OK)
			{
				mPrintDoc.Print();
			}
		}

		// Reset statistics at the beginning of print operation
		private void mPrintDoc_BeginPrint(object sender, PrintEventArgs e)
		{
			// Needed because preview and print share one document; without it a second run would
			// start where the first one ended.
			mPrintDetailsComplete = false;
			mPrintLinesComplete = 0;
			mPrintSpinsComplete = 0;
			mPrintPage = 0;
		}

		// Print a page
		private void mPrintDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Constants for spin history text
			Font font = new Font("Courier New", 8);
			// All vertical steps are multiples of this font height.
			float lineHeight = font.GetHeight(e.Graphics);
			
			// Printing spacing variables
			int drawLeft = e.MarginBounds.Left;
			int drawTop = e.MarginBounds.Top;
			int drawRight = e.MarginBounds.Right;
			int drawBottom = e.MarginBounds.Bottom;
			float yPos = drawTop;
			
			mPrintPage++;
			e.Graphics.DrawString("Valnerel 2.0 Table Summary - Page " + mPrintPage, font, Brushes.Black, drawLeft, yPos); 
			yPos += lineHeight;
			// Rule drawn through the middle of the line below the title.
			e.Graphics.DrawLine(Pens.Black, drawLeft, yPos+lineHeight/2, drawRight, yPos+lineHeight/2);
			yPos += 2*lineHeight;
			
			// Print details
			if (!mPrintDetailsComplete)
			{
				e.Graphics.DrawString("Comments: " + mCommentText.Text, font, Brushes.Black, drawLeft, yPos); 
				yPos += 2*lineHeight;
				e.Graphics.DrawString(mTotalText.Text, font, Brushes.Black, drawLeft, yPos);
				yPos += lineHeight;
				e.Graphics.DrawString(mLastSpinsText.Text, font, Brushes.Black, drawLeft, yPos);
				yPos += 3*lineHeight;
				// The comment, totals and last spins print on the first page only.
				mPrintDetailsComplete = true;
			}
			
			// Verify that room for another line is likely, if not skip to a new page and stop
			if (yPos + lineHeight > drawBottom) 
			{
				// The next page carries on with lines or spins, and the title is drawn again on
				// every page.
				e.HasMorePages = true; 
				return;
			}
			
			if (mPrintLinesComplete < mLines.Length) 
			{
				while (mPrintLinesComplete < mLines.Length) // While more to do
				{
					// Draw a header as needed
					if (mPrintLinesComplete == 0)
					{
						// The header prints only before the first line, so continuation pages have
						// no second header.
						e.Graphics.DrawString("Lines:", font, Brushes.Black, drawLeft, yPos); 
						yPos += lineHeight;
					}
					
					// Fixed columns in the monospace font: " 1: " padded to 7 characters, "HC 4"
					// padded to column 17, the ratio padded to column 33, then the numbers.
					string s = " " + (mPrintLinesComplete+1) + @": ";
					s = s.PadRight(7, ' ');
					s += "HC " + mLines[mPrintLinesComplete].HighCount;
					s = s.PadRight(17, ' ');
					s += "R " + mLines[mPrintLinesComplete].Ratio;
					s = s.PadRight(33, ' ');
					s += "Nums " + mLines[mPrintLinesComplete].Numbers;
					e.Graphics.DrawString(s, font, Brushes.Black, drawLeft, yPos); 
					yPos += lineHeight;
					mPrintLinesComplete++;
					if (mPrintLinesComplete == mLines.Length) yPos += 2*lineHeight; // Extra space after last line
					
					// Verify that room for another line is likely, if not skip to a new page and stop
					if (yPos + lineHeight > drawBottom) 
					{
						e.HasMorePages = true;
						return;
					}
				}
			}
			
			// Print Numbers
			if (mPrintHistory)
			{
				// Verify that room for another number row is likely, if not skip to a new page and stop
				if (yPos + lineHeight > drawBottom) 
				{
					e.HasMorePages = true;
					return;
				}
				// Spins print 25 to a row, each label padded to three characters.
				int numperrow = 25;
				if (mPrintSpinsComplete < mTotalSpins) 
				{
					while (mPrintSpinsComplete < mTotalSpins) // While more to do
					{
						// Draw a header as needed
						if (mPrintSpinsComplete == 0)
						{
							e.Graphics.DrawString("Spin History:", font, Brushes.Black, drawLeft, yPos); 
							yPos += lineHeight;
						}
						
						string s = "";
						for (int i = 0; i < numperrow; i++)
						{
							// The last row may be partial, and this guard stops at the end of the
							// history.
							if (mPrintSpinsComplete+i < mRawSpins.Count)
							{
								RouletteValues val = (RouletteValues)mRawSpins[mPrintSpinsComplete+i];
								String ts = RouletteWindow.GetRouletteString(val);
								ts = ts.PadRight(3, ' ');
								s = s + ts;
							}
						}
						e.Graphics.DrawString(s, font, Brushes.Black, drawLeft, yPos); 
						yPos += lineHeight;
						// Advances by a full row even after a partial one: 60 spins print rows
						// starting at 0, 25 and 50, leaving the counter at 75, which ends the
						// loop.
						mPrintSpinsComplete+=numperrow;
						
						
						// Verify that room for another line is likely, if not skip to a new page and stop
						if (yPos + lineHeight > drawBottom) 
						{
							e.HasMorePages = true;
							return;
						}
					}
				}
			}

			// Reached only once everything has been drawn.
			e.HasMorePages = false;
		}

		#endregion

		#region Audio

		// Audio variables
		private byte[] mAudioFile = null;
		private GCHandle mAudioHandle; // Keeps mAudioFile in place while PlaySound reads it (SND_ASYNC)

		// Information for importing sound function
		[DllImport("WinMM.dll")]
		public static extern bool PlaySound(
			string fname, 
			IntPtr Mod, 
			PlaySoundFlags flag);
		/// <summary>
		/// This byte-array overload is the one used, with SND_MEMORY and SND_ASYNC.
		/// </summary>
		[DllImport("WinMM.dll")]
		public static extern bool PlaySound(
			byte[] data, 
			IntPtr hMod, 
			PlaySoundFlags dwFlags);

		public enum PlaySoundFlags :int
		{
			SND_ASYNC = 0x0001,
			SND_MEMORY = 0x0004,
			SND_FILENAME = 0x00020000
		}


		// Loads audio from within valnerel executable and stores it for future use
		private void SetupAudio()
		{
			// Loads audio setting from registry
			RegistryKey reg = Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey("ValneRel.com").CreateSubKey("Valnerel 2.0");
			object obj = reg.GetValue("sounds");
			// A stored setting overrides the menu item's default checked state.
			if (obj != null) mSoundsPlay.Checked = Convert.ToBoolean(obj); 

			Assembly assembly = Assembly.GetExecutingAssembly();
			// The sound is an embedded resource named after the assembly; if it is missing,
			// mAudioFile stays null.
			Stream stream = assembly.GetManifestResourceStream(
				assembly.GetName().Name + @".chips.wav");
			if (stream != null)
			{
				mAudioFile = new byte[stream.Length];
				stream.Read(mAudioFile, 0, (int)stream.Length);
				mAudioHandle = GCHandle.Alloc(mAudioFile, GCHandleType.Pinned);
			}
		}

		// Plays audio file if likely to be compatible
		private void PlaySound() 
		{
			if (mSoundsPlay.Checked)
			{
				try
				{
					// Returns at once because of SND_ASYNC, so the pinned buffer must stay valid
					// while the sound plays.
					PlaySound(mAudioFile, IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_MEMORY);
				}
				catch (Exception) 
				{
					// If the native call throws, sounds are switched off and the setting is saved,
					// so later calls skip the sound.
					ToggleAudio();
				}
			}
		}

		// Toggles audio and stores it to registry setting
		private void ToggleAudio()
		{
			mSoundsPlay.Checked = !mSoundsPlay.Checked;
			RegistryKey reg = Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey("ValneRel.com").CreateSubKey("Valnerel 2.0");
			// Stores the choice so SetupAudio restores it at the next start.
			reg.SetValue("sounds", mSoundsPlay.Checked);
		}


		#endregion

		// GUI variables
		private MainMenu mMainMenu;
		private System.Windows.Forms.MenuItem mLicenseObtain;
		private System.Windows.Forms.MenuItem mLicenseEnable;
		private System.Windows.Forms.MenuItem mHelpFAQ;
		private System.Windows.Forms.MenuItem mFileNew;
		private System.Windows.Forms.MenuItem mFileOpen;
		private System.Windows.Forms.MenuItem mFileSave;
		private System.Windows.Forms.MenuItem mFileSaveAs;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mFilePrint;
		private System.Windows.Forms.MenuItem mFileExit;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem mFileMenu;
		private System.Windows.Forms.MenuItem mLicenseMenu;
		private System.Windows.Forms.MenuItem mHelpMenu;
		private RouletteChooser mRouletteDisplay;
		private RouletteWindow.SilentTextBox mSpinText;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label mTotalText;
		private System.Windows.Forms.Label mLastSpinsText;
		private System.Windows.Forms.Label label2;
		private RouletteWindow.SilentTextBox mCommentText;
		private System.Windows.Forms.Button mUndoButton;
		private DataGrid mDataGrid;
		private Button mAddLineButton;
		private Button mRemoveLineButton;
		private MenuItem menuItem1;
		private MenuItem mHelpManual;
		private MenuItem mHelpWebsite;
		private System.Windows.Forms.Button mEditLineButton;
		private MenuItem mFilePrintPreview;
		private MenuItem mFilePageSetup;
		private MenuItem mHelpHowToUse;
		private MenuItem menuItem2;
		private MenuItem mSoundsPlay;
		private MenuItem mFilePrintOptions;
		private MenuItem mHelpMoreSystems;
		private System.ComponentModel.Container components = null;

		#endregion

		/// <summary>
		/// Order matters: controls must exist before printing, audio and grid setup; the grid must
		/// be set up before ResetData binds it; the license check runs before ResetData and before
		/// the trial notice, which shows only when the check failed.
		/// </summary>
		public RouletteWindow()
		{
			InitializeComponent();
			TopMost = true;
			// Makes the window topmost through Win32 as well, without moving, resizing or
			// activating it.
			SetWindowPos(this.Handle , HWND_TOPMOST, 0,0,0,0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
			SetForegroundWindow(this.Handle);
			InitPrinting();
			SetupAudio();
			SetupDataGrid();

			// Check license 
			string name = "";
			string key = "";
			LoadNameKey(ref name, ref key);
			CheckLicense(name, key);

			ResetData();

			if (!FullVersion)
			{
				MessageBox.Show
				(
					this, 
					@"This is the trial version of Valnerel 2.0." + Environment.NewLine +
					@"The trial version is limited to " + mMaxFreeSpins + @" spins, and allows no saving or printing." + Environment.NewLine + 
					@"To unlock this functionality, please purchase a license key at " + mTargetWebsite + ".", 
					@"Trial Version!", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1
				);
			}
			// Plays the embedded sound at startup if sounds are enabled.
			PlaySound();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the menus and controls; Save, Save As, Page Setup, Print Preview, Print and More
		/// Systems start disabled, and a valid license enables them.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof (RouletteWindow));

			mMainMenu = new MainMenu();

			mFileMenu = new MenuItem();
			mFileNew = new MenuItem();
			mFileOpen = new MenuItem();
			mFileSave = new MenuItem();
			mFileSaveAs = new MenuItem();
			menuItem12 = new MenuItem();
			mFilePageSetup = new MenuItem();
			mFilePrintOptions = new MenuItem();
			mFilePrintPreview = new MenuItem();
			mFilePrint = new MenuItem();
			menuItem17 = new MenuItem();
			mFileExit = new MenuItem();

			mLicenseMenu = new MenuItem();
			mLicenseObtain = new MenuItem();
			mLicenseEnable = new MenuItem();

			menuItem2 = new MenuItem();
			mSoundsPlay = new MenuItem();

			mHelpMenu = new MenuItem();
			mHelpFAQ = new MenuItem();
			mHelpManual = new MenuItem();
			mHelpMoreSystems = new MenuItem();
			menuItem1 = new MenuItem();
			mHelpHowToUse = new MenuItem();
			mHelpWebsite = new MenuItem();

			this.mRouletteDisplay = new RouletteChooser();
			this.mDataGrid = new System.Windows.Forms.DataGrid();
			this.mSpinText = new Roulette.RouletteWindow.SilentTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.mTotalText = new System.Windows.Forms.Label();
			this.mLastSpinsText = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.mCommentText = new Roulette.RouletteWindow.SilentTextBox();
			this.mUndoButton = new System.Windows.Forms.Button();
			this.mAddLineButton = new System.Windows.Forms.Button();
			this.mRemoveLineButton = new System.Windows.Forms.Button();
			this.mEditLineButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.mDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// mMainMenu
			// 
			this.mMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mFileMenu,this.mLicenseMenu, this.menuItem2, this.mHelpMenu});
			//
			// mFileMenu
			//
			this.mFileMenu.Index = 0;
			this.mFileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mFileNew,
																					  this.mFileOpen,
																					  this.mFileSave,
																					  this.mFileSaveAs,
																					  this.menuItem12,
																					  this.mFilePageSetup,
																					  this.mFilePrintOptions,
																					  this.mFilePrintPreview,
																					  this.mFilePrint,
																					  this.menuItem17,
																					  this.mFileExit});
			this.mFileMenu.Text = "&File";
			// 
			// mFileNew
			// 
			this.mFileNew.Index = 0;
			this.mFileNew.Text = "&New";
			this.mFileNew.Click += new System.EventHandler(this.mFileNew_Click);
			// 
			// mFileOpen
			// 
			this.mFileOpen.Index = 1;
			this.mFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mFileOpen.Text = "&Open...";
			this.mFileOpen.Click += new System.EventHandler(this.mFileOpen_Click);
			// 
			// mFileSave
			// 
			this.mFileSave.Enabled = false;
			this.mFileSave.Index = 2;
			this.mFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mFileSave.Text = "&Save";
			this.mFileSave.Click += new System.EventHandler(this.mFileSave_Click);
			// 
			// mFileSaveAs
			// 
			this.mFileSaveAs.Enabled = false;
			this.mFileSaveAs.Index = 3;
			this.mFileSaveAs.Text = "Save &As...";
			this.mFileSaveAs.Click += new System.EventHandler(this.mFileSaveAs_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 4;
			this.menuItem12.Text = "-";
			// 
			// mFilePageSetup
			// 
			this.mFilePageSetup.Enabled = false;
			this.mFilePageSetup.Index = 5;
			this.mFilePageSetup.Text = "Page Setup...";
			this.mFilePageSetup.Click += new System.EventHandler(this.mFilePageSetup_Click);
			// 
			// mFilePrintOptions
			//
			this.mFilePrintOptions.Index = 6;
			this.mFilePrintOptions.Text = "Print Options...";
			this.mFilePrintOptions.Click += new System.EventHandler(this.mFilePrintOptions_Click);
			//
			// mFilePrintPreview
			//
			this.mFilePrintPreview.Enabled = false;
			this.mFilePrintPreview.Index = 7;
			this.mFilePrintPreview.Text = "Print Preview...";
			this.mFilePrintPreview.Click += new System.EventHandler(this.mFilePrintPreview_Click);
			// 
			// mFilePrint
			// 
			this.mFilePrint.Enabled = false;
			this.mFilePrint.Index = 8;
			this.mFilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.mFilePrint.Text = "&Print...";
			this.mFilePrint.Click += new System.EventHandler(this.mFilePrint_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 9;
			this.menuItem17.Text = "-";
			// 
			// mFileExit
			//
			this.mFileExit.Index = 10;
			this.mFileExit.Text = "E&xit";
			this.mFileExit.Click += new System.EventHandler(this.mFileExit_Click);

			//
			//	mLicenseMenu
			// 
			this.mLicenseMenu.Index = 1;
			this.mLicenseMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mLicenseObtain,
																						 this.mLicenseEnable});
			this.mLicenseMenu.Text = "&License";
			// 
			// mLicenseObtain
			// 
			this.mLicenseObtain.Index = 0;
			this.mLicenseObtain.Text = "&Obtain License";
			this.mLicenseObtain.Click += new System.EventHandler(this.mLicenseObtain_Click);
			// 
			// mLicenseEnable
			// 
			this.mLicenseEnable.Index = 1;
			this.mLicenseEnable.Text = "&Enable License";
			this.mLicenseEnable.Click += new System.EventHandler(this.mLicenseEnable_Click);

			//
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.MenuItems.AddRange(new MenuItem[] {
																 this.mSoundsPlay } );
			this.menuItem2.Text = "Sounds";
			//
			// mSoundsPlay
			// 
			this.mSoundsPlay.Checked = true;
			this.mSoundsPlay.Index = 0;
			this.mSoundsPlay.Text = "Play Sounds";
			this.mSoundsPlay.Click += new EventHandler(this.mSoundsPlay_Click);
		 
			
			//
			//	mHelpMenu
			// 
			this.mHelpMenu.Index = 3;
			this.mHelpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mHelpFAQ,
																					  this.mHelpManual,
																					  this.mHelpMoreSystems,
																					  this.menuItem1,
																					  this.mHelpHowToUse,
																					  this.mHelpWebsite});
			this.mHelpMenu.Text = "&Help";
			// 
			// mHelpFAQ
			// 
			this.mHelpFAQ.Index = 0;
			this.mHelpFAQ.Text = "&FAQ";
			this.mHelpFAQ.Click += new System.EventHandler(this.mHelpFAQ_Click);
			// 
			// mHelpManual
			// 
			this.mHelpManual.Index = 1;
			this.mHelpManual.Text = "&Manual";
			this.mHelpManual.Click += new System.EventHandler(this.mHelpManual_Click);
			//
			// mHelpMoreSystems
			//
			this.mHelpMoreSystems.Enabled = false;
			this.mHelpMoreSystems.Index = 2;
			this.mHelpMoreSystems.Text = "More &Systems";
			this.mHelpMoreSystems.Click += new EventHandler(this.mHelpMoreSystems_Click);
			//
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// mHelpHowToUse
			// 
			this.mHelpHowToUse.Index = 4;
			this.mHelpHowToUse.Text = "How to use Valnerel";
			this.mHelpHowToUse.Click += new System.EventHandler(this.mHelpHowToUse_Click);
			// 
			// mHelpWebsite
			// 
			this.mHelpWebsite.Index = 5;
			this.mHelpWebsite.Text = "wheeltally.example";
			this.mHelpWebsite.Click += new System.EventHandler(this.mHelpWebsite_Click);
			// 
			// mRouletteDisplay
			// 
			this.mRouletteDisplay.AllowMouse = false;
			this.mRouletteDisplay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mRouletteDisplay.BackgroundImage")));
			this.mRouletteDisplay.Location = new System.Drawing.Point(8, 8);
			this.mRouletteDisplay.Name = "mRouletteDisplay";
			this.mRouletteDisplay.Size = new System.Drawing.Size(262, 384);
			this.mRouletteDisplay.TabIndex = 0;
			// 
			// mDataGrid
			// 
			this.mDataGrid.AllowSorting = false;
			this.mDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.mDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mDataGrid.CaptionVisible = false;
			this.mDataGrid.DataMember = "";
			this.mDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.mDataGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.mDataGrid.Location = new System.Drawing.Point(280, 64);
			this.mDataGrid.Name = "mDataGrid";
			this.mDataGrid.Size = new System.Drawing.Size(672, 296);
			this.mDataGrid.TabIndex = 1;
			this.mDataGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mDataGrid_MouseDown);
			this.mDataGrid.Click += new System.EventHandler(this.mDataGrid_Click);
			this.mDataGrid.DoubleClick += new System.EventHandler(this.mDataGrid_Click);
			// 
			// mSpinText
			// 
			this.mSpinText.AcceptsReturn = true;
			this.mSpinText.Location = new System.Drawing.Point(336, 8);
			this.mSpinText.MaxLength = 2;
			this.mSpinText.Name = "mSpinText";
			this.mSpinText.Size = new System.Drawing.Size(48, 20);
			this.mSpinText.TabIndex = 2;
			this.mSpinText.Text = "";
			this.mSpinText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.mSpinText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mSpinText_KeyDown);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(280, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "Add Spin:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mTotalText
			// 
			this.mTotalText.Location = new System.Drawing.Point(392, 8);
			this.mTotalText.Name = "mTotalText";
			this.mTotalText.Size = new System.Drawing.Size(104, 20);
			this.mTotalText.TabIndex = 4;
			this.mTotalText.Text = "Total Spins: 000";
			this.mTotalText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mLastSpinsText
			// 
			this.mLastSpinsText.Location = new System.Drawing.Point(496, 8);
			this.mLastSpinsText.Name = "mLastSpinsText";
			this.mLastSpinsText.Size = new System.Drawing.Size(272, 20);
			this.mLastSpinsText.TabIndex = 5;
			this.mLastSpinsText.Text = "Last 10 Spins:";
			this.mLastSpinsText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(280, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "Comment:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mCommentText
			// 
			this.mCommentText.AcceptsReturn = true;
			this.mCommentText.Location = new System.Drawing.Point(336, 32);
			this.mCommentText.Name = "mCommentText";
			this.mCommentText.Size = new System.Drawing.Size(512, 20);
			this.mCommentText.TabIndex = 8;
			this.mCommentText.Text = "";
			this.mCommentText.TextChanged += new System.EventHandler(this.mCommentText_TextChanged);
			// 
			// mUndoButton
			// 
			this.mUndoButton.Location = new System.Drawing.Point(776, 8);
			this.mUndoButton.Name = "mUndoButton";
			this.mUndoButton.Size = new System.Drawing.Size(72, 20);
			this.mUndoButton.TabIndex = 9;
			this.mUndoButton.Text = "Undo Last";
			this.mUndoButton.Click += new System.EventHandler(this.mUndoButton_Click);
			// 
			// mAddLineButton
			// 
			this.mAddLineButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.mAddLineButton.Location = new System.Drawing.Point(280, 368);
			this.mAddLineButton.Name = "mAddLineButton";
			this.mAddLineButton.Size = new System.Drawing.Size(96, 24);
			this.mAddLineButton.TabIndex = 10;
			this.mAddLineButton.Text = "Add Line";
			this.mAddLineButton.Click += new System.EventHandler(this.mAddLineButton_Click);
			// 
			// mRemoveLineButton
			// 
			this.mRemoveLineButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.mRemoveLineButton.Location = new System.Drawing.Point(488, 368);
			this.mRemoveLineButton.Name = "mRemoveLineButton";
			this.mRemoveLineButton.Size = new System.Drawing.Size(96, 24);
			this.mRemoveLineButton.TabIndex = 11;
			this.mRemoveLineButton.Text = "Remove Line";
			this.mRemoveLineButton.Click += new System.EventHandler(this.mRemoveLineButton_Click);
			// 
			// mEditLineButton
			// 
			this.mEditLineButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.mEditLineButton.Location = new System.Drawing.Point(384, 368);
			this.mEditLineButton.Name = "mEditLineButton";
			this.mEditLineButton.Size = new System.Drawing.Size(96, 24);
			this.mEditLineButton.TabIndex = 12;
			this.mEditLineButton.Text = "Edit Line";
			this.mEditLineButton.Click += new System.EventHandler(this.mEditLineButton_Click);
			// 
			// RouletteWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(960, 401);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mEditLineButton,
																		  this.mRemoveLineButton,
																		  this.mAddLineButton,
																		  this.mUndoButton,
																		  this.mCommentText,
																		  this.mSpinText,
																		  this.label2,
																		  this.mLastSpinsText,
																		  this.mTotalText,
																		  this.label1,
																		  this.mDataGrid,
																		  this.mRouletteDisplay});
			this.Menu = this.mMainMenu;
			this.Name = "RouletteWindow";
			this.Text = "Valnerel 2.0";
			this.TopMost = true;
			this.Closing += new CancelEventHandler(Roulette_Closing);
			this.Deactivate += new EventHandler(RouletteWindow_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.mDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// TopMost is set again here, as in the constructor, and the form runs as the
			// application's main window.
			RouletteWindow rw = new RouletteWindow();
			rw.TopMost = true;
			Application.Run(rw);
		}

		#region File Menu Handlers

		private void mFileNew_Click(object sender, System.EventArgs e)
		{
			New();
		}

		private void mFileOpen_Click(object sender, System.EventArgs e)
		{		
			Open();
		}

		private void mFileSave_Click(object sender, System.EventArgs e)
		{	
			Save();
		}

		private void mFileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveAs();
		}

		private void mFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void Roulette_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancels closing when the user cancels the save prompt or the save fails.
			if (!CheckDirty())
			{
				e.Cancel = true;
				return;
			}
		}

		#endregion
		#region License Menu Handlers

		private void mLicenseObtain_Click(object sender, System.EventArgs e)
		{
			// Each license and help item opens a different page on the product site.
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=1");
		}

		private void mHelpManual_Click(object sender, System.EventArgs e)
		{
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=3");
		}
		private void mHelpFAQ_Click(object sender, System.EventArgs e)
		{
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=2");
		}

		private void mHelpHowToUse_Click(object sender, System.EventArgs e)
		{
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=5");
		}

		private void mHelpMoreSystems_Click(object sender, System.EventArgs e)
		{
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=4");	
		}

		private void mHelpWebsite_Click(object sender, System.EventArgs e)
		{
			OpenExternalSite(@"www.wheeltally.example/software/uit.php?id=6");
		}

		#endregion
		#region Main Panel Handlers

		private void mSpinText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Command Processing Routine
			if (e.KeyCode == Keys.Enter && this.mSpinText.Text.Length > 0)
			{
				try
				{
					// Enter with text adds the spin; parse errors and out-of-range values both end
					// up in the catch.
					string val = this.mSpinText.Text;
					RouletteValues rv = RouletteWindow.GetRouletteValue(val);
					AddSpin(rv);
				}
				catch (Exception)
				{
					MessageBox.Show(this, "Invalid number.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				// The box is cleared whether or not the spin was accepted, including when the
				// trial cap refused it.
				mSpinText.Text = "";
				// Marks Enter as handled; SilentTextBox also drops the matching carriage-return
				// key press.
				e.Handled = true;

			}
		}

		private void mCommentText_TextChanged(object sender, System.EventArgs e)
		{
			// Every edit, including the clears done by ResetData and LoadFile, marks the data
			// dirty.
			Dirty = true;
		}

		private void mUndoButton_Click(object sender, System.EventArgs e)
		{
			UndoSpin();
		}

		private void mAddLineButton_Click(object sender, System.EventArgs e)
		{
			AddLine();
		}

		private void mEditLineButton_Click(object sender, System.EventArgs e)
		{
			EditLine();
		}

		private void mRemoveLineButton_Click(object sender, System.EventArgs e)
		{
			RemoveLine();
		}

		// Data has changed in grid, a LineTracker signaled a change 
		// Called when a line is toggled on or off
		private void Table_DataChanged()
		{
			// Wheel colours depend on TableOn, so they are redrawn when a line is toggled.
			ResetDisplay();
		}

		// Handles clicking on grid, detects state change of check boxes
		private void mDataGrid_Click(object sender, System.EventArgs e)
		{
			// Uses the cell recorded by mDataGrid_MouseDown, where column 1 is the Table On/Off
			// checkbox; DoubleClick is wired to this handler as well.
			if (mGridCurrentRow >= 0 && mGridCurrentCol == 1) // If on checkbox
			{
				mLines[mGridCurrentRow].TableOn = !mLines[mGridCurrentRow].TableOn;
				// Binding again resets the current cell, so it is restored afterwards.
				ResetDataGrid();
				mDataGrid.CurrentCell = new DataGridCell(mGridCurrentRow,mGridCurrentCol);
			}
		}

		// Data grid row/col variables
		private int mGridCurrentRow = 0;
		/// <summary>
		/// Set by mDataGrid_MouseDown; HitTest gives -1 when the point is outside any row or
		/// column.
		/// </summary>
		private int mGridCurrentCol = 0;

		// Maintain information on hit/click location
		private void mDataGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DataGrid.HitTestInfo hit = this.mDataGrid.HitTest(e.X, e.Y); 
			mGridCurrentRow = hit.Row;
			mGridCurrentCol = hit.Column;
			// Button states follow the row just clicked.
			ResetButtons();
		}

		#endregion
		#region Print Menu Handlers

		private void mFilePrintPreview_Click(object sender, System.EventArgs e)
		{
			PrintPreview();
		}


		private void mFilePrint_Click(object sender, System.EventArgs e)
		{
			Print();
		}
		private void mFilePrintOptions_Click(object sender, System.EventArgs e)
		{
			PrintOptions();
		}

		private void mFilePageSetup_Click(object sender, System.EventArgs e)
		{
			PageSetup();
		}

		#endregion		

		private void mSoundsPlay_Click(object sender, System.EventArgs e)
		{
			ToggleAudio();
		}

		private void RouletteWindow_Deactivate(object sender, System.EventArgs e)
		{
			// Whenever the form loses activation, it sets TopMost again and moves to the front of
			// the Z-order.
			TopMost = true;
			BringToFront();
		}

		#region Silent Text Box

		// Allows catching of key pressed before enter causes some problems in C#
		public class SilentTextBox : TextBox 
		{
			/// <summary>
			/// Dropping the carriage-return key press stops the text box from handling Enter
			/// itself; KeyDown fires before KeyPress, so mSpinText_KeyDown still sees Enter.
			/// </summary>
			protected override void OnKeyPress(KeyPressEventArgs e) 
			{
				if(e.KeyChar == '\r') 
				{
					e.Handled = true;
					return;
				}
				base.OnKeyPress(e);
			}
		}

		#endregion
	}
}
