/*
 * A user control that draws selection markers over a roulette-table background image, and
 * optionally lets the mouse pick numbers. Pixel rectangles for each number and each outside group
 * (dozens, columns, 1-18/19-36, red/black, odd/even) are computed once in the constructor, along
 * with each group's member list, and reused by both painting and hit testing. Selections are kept
 * in one list of value/colour pairs; AddSelection and RemoveSelection edit that list and
 * invalidate the control. The paint handler then fills an ellipse per selected number and a green
 * rectangle for each group whose members are all selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Roulette
{
	/// <summary>
	/// Summary description for RouletteChooser.
	/// </summary>
	public class RouletteChooser : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each member's integer value is used as an index into mGroupAreas and mGroups, so members
		/// must stay sequential from zero, with NUM_VG last as the count.
		/// </summary>
		private enum ValueGroups
		{
			VG_FIRST12,
			VG_SECOND12,
			VG_THIRD12,
			VG_COLUMN1,
			VG_COLUMN2,
			VG_COLUMN3,
			VG_1TO18,
			VG_19TO36,
			VG_RED,
			VG_BLACK,
			VG_ODD,
			VG_EVEN,
			NUM_VG
		};
	
		/// <summary>
		/// Holds NumberSelection entries; AddSelection keeps at most one entry per roulette value.
		/// </summary>
		private ArrayList mSelections = new ArrayList();
		/// <summary>
		/// Indexed by the integer value of a RouletteValues member; filled by InitAreas and read by
		/// painting and mouse hit testing.
		/// </summary>
		private RectangleF[] mRectangleAreas = null;
		private Rectangle[] mGroupAreas = null;
		/// <summary>
		/// Member values of each group, indexed like mGroupAreas; built once so painting and clicks
		/// never recompute them.
		/// </summary>
		private ArrayList[] mGroups = null;

		private class NumberSelection
		{
			public RouletteWindow.RouletteValues mValue;
			public Color mColor;

			public NumberSelection(RouletteWindow.RouletteValues val, Color color)
			{
				mValue = val;
				mColor = color;
			}
		};

		public RouletteChooser()
		{
			InitializeComponent();
			// Areas and groups must exist before the first paint or click, because both handlers
			// index these arrays without null checks.
			InitAreas();

			// Double buffering in WinForms only takes full effect together with UserPaint and
			// AllPaintingInWmPaint, which reduces flicker when the translucent markers are
			// redrawn.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RouletteChooser));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			// 
			// RouletteChooser
			// 
			this.Name = "RouletteChooser";
			this.Size = new System.Drawing.Size(262, 384);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.RouletteChooser_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RouletteChooser_MouseDown);
		}
		#endregion

		/// <summary>
		/// Replaces the list with a new empty one; no Invalidate is issued here.
		/// </summary>
		public void ClearSelection()
		{
			mSelections = new ArrayList();
		}

		public void AddSelection(RouletteWindow.RouletteValues val, Color color)
		{
			// Dropping any existing entry first keeps one entry per value, so re-adding a value
			// only updates its colour.
			RemoveSelection(val);

			mSelections.Add(new NumberSelection(val, color));
			Invalidate();
		}

		public void RemoveSelection(RouletteWindow.RouletteValues val)
		{
			ArrayList selectionsToRemove = new ArrayList();

		
			// Matches are collected first, because removing items from an ArrayList while
			// enumerating it throws InvalidOperationException.
			foreach (NumberSelection sel in mSelections)
			{
				if (sel.mValue == val)
				{
					selectionsToRemove.Add(sel);
				}
			}

		
			// Invalidate runs once per removed entry; when nothing matched, no repaint is
			// requested.
			foreach (NumberSelection sel in selectionsToRemove)
			{
				mSelections.Remove(sel);
				Invalidate();
			}
		}

		/// <summary>
		/// A linear scan of the selection list; cost grows with the number of selections.
		/// </summary>
		public bool IsSelected(RouletteWindow.RouletteValues val)
		{
			foreach (NumberSelection sel in mSelections)
			{
				if (sel.mValue == val)
				{
					return true;
				}
			}

			return false;
		}

		public ArrayList Selections
		{
			get
			{
				// Builds a fresh list on every call, so a caller changing the result does not
				// affect the control.
				ArrayList selection = new ArrayList();

				foreach (NumberSelection sel in mSelections)
				{
					selection.Add(sel.mValue);
				}

				// Boxed enum values sort by their underlying integers, so the result is in enum
				// order whatever order the values were added in.
				selection.Sort();

				return selection;
			}
		}

		//
		// Initialize the values
		//
		private void InitAreas()
		{
			//
			// CAlculate the area of each roulette number
			//
			mRectangleAreas = new RectangleF[(int)RouletteWindow.RouletteValues.NumValues];
			// Only values from RV_1 up to, but not including, NumValues get an area.
			for (int i = (int)RouletteWindow.RouletteValues.RV_1; i < (int)RouletteWindow.RouletteValues.NumValues; ++i)
			{
				mRectangleAreas[i] = CalculateArea((RouletteWindow.RouletteValues)i);
			}

			
			//
			// Calculate the groups
			//
			mGroupAreas = new Rectangle[(int)ValueGroups.NUM_VG];
			for (int i = 0; i < (int)ValueGroups.NUM_VG; ++i)
			{
				mGroupAreas[i] = CalculateArea((ValueGroups)i);
			}

			mGroups = new ArrayList[(int)ValueGroups.NUM_VG];
			for (int i = 0; i < (int)ValueGroups.NUM_VG; ++i)
			{
				mGroups[i] = CalculateGroup((ValueGroups)i);
			}
		}

		//
		// Calculate the area of the given roulette value
		//
		private RectangleF CalculateArea(RouletteWindow.RouletteValues val)
		{
			// Cell size in pixels, matched to the background image drawn at the control's 262x384
			// size.
			int width = 49 ;
			int height = 22 ;

			switch (val)
			{
				case RouletteWindow.RouletteValues.RV_0 :
					return new RectangleF(109.5F, 9, width, height - 1);
				case RouletteWindow.RouletteValues.RV_00 :
					return new RectangleF(192.5F, 9, width, height - 1);
				default :
					// The numbers form a three-wide grid. For a value whose integer is 5: pos 4,
					// cols 1, rows 1. That gives x = 95 + 55.5 = 150.5 and y = 36 + 26.65 = 62.65,
					// with size 49x22.
					int pos = (int)val - 1;
					int cols = pos % 3;
					int rows = pos / 3;

					return new RectangleF(95 + 55.5F * cols, 36 + 26.65F * rows, width, height);
			}
		}

		//
		// Calculate the area of the given value group
		//
		private Rectangle CalculateArea(ValueGroups val)
		{
			switch (val)
			{
				case ValueGroups.VG_FIRST12 :
					return new Rectangle(50, 35, 42, 104);
				case ValueGroups.VG_SECOND12 :
					return new Rectangle(50, 141, 42, 105);
				case ValueGroups.VG_THIRD12 :
					return new Rectangle(50, 247, 42, 106);
				case ValueGroups.VG_COLUMN1 :
					return new Rectangle(94, 355, 54, 24);
				case ValueGroups.VG_COLUMN2 :
					return new Rectangle(150, 355, 52, 24);
				case ValueGroups.VG_COLUMN3 :
					return new Rectangle(204, 355, 54, 24);
				case ValueGroups.VG_1TO18 :
					return new Rectangle(3, 35, 45, 50);
				case ValueGroups.VG_19TO36 :
					return new Rectangle(3, 300, 45, 52);
				case ValueGroups.VG_ODD :
					return new Rectangle(3, 247, 45, 51);
				case ValueGroups.VG_EVEN :
					return new Rectangle(3, 87, 45, 52);
				case ValueGroups.VG_RED :
					return new Rectangle(3, 141, 45, 51);
				case ValueGroups.VG_BLACK :
					return new Rectangle(3, 193, 45, 52);
				// The fallback is the first-dozen rectangle; the loops in InitAreas stop before
				// NUM_VG, so it is not reached from there.
				default:
					return new Rectangle(50, 35, 42, 104);
			}
		}

		//
		// Get the area of the given value
		//
		private RectangleF GetArea(RouletteWindow.RouletteValues val)
		{
			return mRectangleAreas[(int)val];
		}

		//
		// Get the area of the given value group
		//
		private Rectangle GetArea(ValueGroups val)
		{
			return mGroupAreas[(int)val];
		}

		//
		// Get the roulette values of the given value group
		//
		private ArrayList GetGroup(ValueGroups val)
		{
			return mGroups[(int)val];
		}

		//
		// Calculate the roulette values of the given value group
		//
		private ArrayList CalculateGroup(ValueGroups val)
		{
			// Each group is a list of boxed RouletteValues, in the order the loops or lists add
			// them. Stepping by 3 gives a column and stepping by 2 gives odd or even.
			ArrayList group = new ArrayList();

			RouletteWindow.RouletteValues it;

			switch (val)
			{
				case ValueGroups.VG_FIRST12 :
					for (it = RouletteWindow.RouletteValues.RV_1; it <= RouletteWindow.RouletteValues.RV_12; ++it)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_SECOND12 :
					for (it = RouletteWindow.RouletteValues.RV_13; it <= RouletteWindow.RouletteValues.RV_24; ++it)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_THIRD12 :
					for (it = RouletteWindow.RouletteValues.RV_25; it <= RouletteWindow.RouletteValues.RV_36; ++it)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_COLUMN1 :
					for (it = RouletteWindow.RouletteValues.RV_1; it <= RouletteWindow.RouletteValues.RV_36; it += 3)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_COLUMN2 :
					for (it = RouletteWindow.RouletteValues.RV_2; it <= RouletteWindow.RouletteValues.RV_36; it += 3)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_COLUMN3 :
					for (it = RouletteWindow.RouletteValues.RV_3; it <= RouletteWindow.RouletteValues.RV_36; it += 3)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_1TO18 :
					for (it = RouletteWindow.RouletteValues.RV_1; it <= RouletteWindow.RouletteValues.RV_18; ++it)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_19TO36 :
					for (it = RouletteWindow.RouletteValues.RV_19; it <= RouletteWindow.RouletteValues.RV_36; ++it)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_ODD :
					for (it = RouletteWindow.RouletteValues.RV_1; it <= RouletteWindow.RouletteValues.RV_36; it += 2)
					{
						group.Add(it);
					}
					break;
				case ValueGroups.VG_EVEN :
					for (it = RouletteWindow.RouletteValues.RV_2; it <= RouletteWindow.RouletteValues.RV_36; it += 2)
					{
						group.Add(it);
					}
					break;
				// Red and black membership is a fixed list, because it follows no arithmetic
				// pattern on the layout.
				case ValueGroups.VG_RED :
					group.Add(RouletteWindow.RouletteValues.RV_1);
					group.Add(RouletteWindow.RouletteValues.RV_3);
					group.Add(RouletteWindow.RouletteValues.RV_5);
					group.Add(RouletteWindow.RouletteValues.RV_7);
					group.Add(RouletteWindow.RouletteValues.RV_9);
					group.Add(RouletteWindow.RouletteValues.RV_12);
					group.Add(RouletteWindow.RouletteValues.RV_14);
					group.Add(RouletteWindow.RouletteValues.RV_16);
					group.Add(RouletteWindow.RouletteValues.RV_18);
					group.Add(RouletteWindow.RouletteValues.RV_19);
					group.Add(RouletteWindow.RouletteValues.RV_21);
					group.Add(RouletteWindow.RouletteValues.RV_23);
					group.Add(RouletteWindow.RouletteValues.RV_25);
					group.Add(RouletteWindow.RouletteValues.RV_27);
					group.Add(RouletteWindow.RouletteValues.RV_30);
					group.Add(RouletteWindow.RouletteValues.RV_32);
					group.Add(RouletteWindow.RouletteValues.RV_34);
					group.Add(RouletteWindow.RouletteValues.RV_36);
					break;
				case ValueGroups.VG_BLACK :
					group.Add(RouletteWindow.RouletteValues.RV_2);
					group.Add(RouletteWindow.RouletteValues.RV_4);
					group.Add(RouletteWindow.RouletteValues.RV_6);
					group.Add(RouletteWindow.RouletteValues.RV_8);
					group.Add(RouletteWindow.RouletteValues.RV_10);
					group.Add(RouletteWindow.RouletteValues.RV_11);
					group.Add(RouletteWindow.RouletteValues.RV_13);
					group.Add(RouletteWindow.RouletteValues.RV_15);
					group.Add(RouletteWindow.RouletteValues.RV_17);
					group.Add(RouletteWindow.RouletteValues.RV_20);
					group.Add(RouletteWindow.RouletteValues.RV_22);
					group.Add(RouletteWindow.RouletteValues.RV_24);
					group.Add(RouletteWindow.RouletteValues.RV_26);
					group.Add(RouletteWindow.RouletteValues.RV_28);
					group.Add(RouletteWindow.RouletteValues.RV_29);
					group.Add(RouletteWindow.RouletteValues.RV_31);
					group.Add(RouletteWindow.RouletteValues.RV_33);
					group.Add(RouletteWindow.RouletteValues.RV_35);
					break;
			}

			return group;
		}

		//
		// Handle the paint event of the chooser panel
		//
		private void RouletteChooser_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			//
			// Paint numbers
			//
			foreach (NumberSelection sel in mSelections)
			{
				// Alpha 180 keeps the marker translucent, so the printed number on the background
				// image stays visible beneath it.
				RectangleF area = GetArea(sel.mValue);
				e.Graphics.FillEllipse(new SolidBrush(Color.FromArgb(180, sel.mColor)), area);
				e.Graphics.DrawEllipse(Pens.White, area);
			}

			//
			// Paint groups
			//
			for (ValueGroups i = ValueGroups.VG_FIRST12; i < ValueGroups.NUM_VG; ++i)
			{
				// A group is highlighted only when every one of its members is selected. For
				// example, red lights up once all 18 red numbers are chosen, whatever colour each
				// was added with.
				ArrayList group = GetGroup(i) ;

				bool groupSelected = true;

				foreach (RouletteWindow.RouletteValues it in group)
				{
					if (!IsSelected(it))
					{
						groupSelected = false;
						break;
					}
				}


				if (groupSelected)
				{
					Rectangle area = GetArea(i);
					// A translucent green fill with a white outline shows the group's area on the
					// table.
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(130, Color.Green)), area);
					e.Graphics.DrawRectangle(Pens.White, area);
				}
			}
		}

	
		/// <summary>
		/// Defaults to false, so clicks are ignored until a caller turns them on.
		/// </summary>
		private bool mAllowMouse = false;

		//
		// Allow the user to select values using the mouse
		//
		public bool AllowMouse
		{
			get { return mAllowMouse; }
			set { mAllowMouse = value; }
		}

		private void RouletteChooser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (AllowMouse)
			{
				//
				// Find the number
				//
				for (int i = (int)RouletteWindow.RouletteValues.RV_1; i <= (int)RouletteWindow.RouletteValues.RV_00; ++i)
				{
					// Numbers are tested before groups; the first number area containing the point
					// is toggled and the handler returns, so a click never reaches the group loop.
					// Edges count as inside.
					RectangleF area = mRectangleAreas[i];

					if (e.X >= area.Left && e.X <= area.Right && e.Y >= area.Top && e.Y <= area.Bottom)
					{
						RouletteWindow.RouletteValues val = (RouletteWindow.RouletteValues)i;
						if (IsSelected(val))
						{
							RemoveSelection(val);
						}
						else
						{
							AddSelection(val,Color.Green );
						}
						return ;
					}
				}

				//
				// Find the group
				//
				for (ValueGroups i = ValueGroups.VG_FIRST12; i < ValueGroups.NUM_VG; ++i)
				{
					// Unlike the number loop, this loop does not return on a hit, so every group
					// area containing the point is processed.
					Rectangle area = mGroupAreas[(int)i];

					if (e.X >= area.Left && e.X <= area.Right && e.Y >= area.Top && e.Y <= area.Bottom)
					{
						ArrayList group = GetGroup(i);

						// The group counts as selected only if all its members are; one missing
						// member makes the click add the whole group.
						bool isSelected = true ;
						foreach (RouletteWindow.RouletteValues it in group)
						{
							if (!IsSelected(it))
							{
								isSelected = false;
								break;
							}
						}
						
						// When the group is fully selected, every member is removed. Otherwise
						// every member is added in green, which also recolours members that were
						// already selected in another colour.
						foreach (RouletteWindow.RouletteValues it in group)
						{
							if (isSelected)
							{
								RemoveSelection(it);
							}
							else
							{
								AddSelection(it,Color.Green );
							}
						}
					}
				}

				
			}
		}
	}
}
