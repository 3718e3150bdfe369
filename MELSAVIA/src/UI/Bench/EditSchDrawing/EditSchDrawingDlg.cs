/*
 * Lets a user edit the layout of a schematic drawing stored as component entities in the Config
 * database. Load opens one session, reads all components in ItemNr order, hands drawing items to
 * the drawing control and the list box, and keeps the first pipes configuration found for each
 * size S, M, L and XL. Edit controls stay disabled until the shared buttons raise Unlocked. After
 * that, buttons, arrow keys and mouse clicks select, move, rotate, flip and resize elements, and
 * mouse down/up pairs on nodes add pipes. OK writes every drawing item and pipe list back through
 * the same session in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Config.Entities;
using NHibernate;
using SchematicDrawing;
using MELSAVIA.Resources;
using MELSAVIA.Rig;
using MELSAVIA.Rig.Generic;
using MELSAVIA.UI.Bench.Components;
using MELSAVIA.UI.Shared;
using Dirichlet.Numerics;
using MELSAVIA.Rig.Various.Drawing.Pipes;
using log4net;
using CurrentUser = Users.CurrentUser;
using Component = Config.Entities.Component;

namespace MELSAVIA.UI.Bench.EditSchDrawing
{
	public partial class EditSchDrawingDlg : Form
	{
		/// <summary>
		/// Mirrors the radio buttons. GetSelection turns the checked button into one of these
		/// values and returns Auto when none of the others is checked.
		/// </summary>
		private enum Selection { Auto, Body, Label, MeasuredVal, Setpoint, PipeS, PipeM, PipeL, PipeXL, Count};

		private static readonly ILog log = LogManager.GetLogger(typeof(EditSchDrawingDlg));

		/// <summary>
		/// Set only by Unlocked. The list box handler and ProcessCmdKey ignore input while it is
		/// false.
		/// </summary>
		private bool unlocked;
		/// <summary>
		/// Opened in Load, then used by addButton_Click (SaveOrUpdate of new entities) and by
		/// SaveDBChanges.
		/// </summary>
		private ISession session;
		/// <summary>
		/// Holds all component entities, in ItemNr order as loaded; Add appends to the end.
		/// SaveDBChanges pairs its drawing-item entries by position with drawingCtrl.GetItems(), so
		/// both must grow in the same order.
		/// </summary>
		private IList<Config.Entities.Component> cmpntEntities;
		/// <summary>
		/// The first pipes configuration of each size found in Load; null if that size is absent.
		/// Adding or deleting a pipe rewrites the Pipes array of the matching object and gives the
		/// new array to the control's property for that size.
		/// </summary>
		private MELSAVIA.Rig.Various.Drawing.Pipes.Configuration pipesScfg, pipesMcfg, pipesLcfg, pipesXLcfg;

		/// <summary>
		/// Created once here and shown again on every Add.
		/// </summary>
		private SelectComponentClassDlg selectComponentTypeDlg;
		/// <summary>
		/// Static, so the step size chosen with Shift or Ctrl carries over to later instances of
		/// this dialog. When true, a step is 8 offset units instead of 1, and a body moves 80
		/// instead of 10.
		/// </summary>
		private static bool isLargeStep = false;



		public EditSchDrawingDlg()
		{
			InitializeComponent();

			Controls.Add(new TextBox() { Visible = false });

			selectComponentTypeDlg = new SelectComponentClassDlg("Various.Drawing.");

			sharedButtons.ParentForm = this;
			// Only members of Administrators can unlock; the Unlocked event is what enables the
			// edit controls.
			sharedButtons.RequiredGroupMembership = new GID[] { GID.Administrators };
			sharedButtons.OptionalButtons = UI.Shared.SharedButtons.Buttons.Add;
			sharedButtons.Unlocked += new EventHandler(Unlocked);
			sharedButtons.OKClicked += new EventHandler(okButton_Click);
			sharedButtons.CancelClicked += new EventHandler(cancelButton_Click);
			sharedButtons.AddClicked += new EventHandler(addButton_Click);

			// Auto makes clicks search body, label, measured value and setpoint at once.
			autoRadioButton.Checked = true;

			UpdateTitle();
		}



		private void EditSchDrawingDlg_Load(object sender, EventArgs e)
		{
			LoadFormPosition();

			// Load components
			try
			{
				session = DB.CreateSession(DBKind.Config);
				cmpntEntities = session.QueryOver<Component>().OrderBy(x => x.ItemNr).Asc.List();
			}
			catch(Exception ex)
			{
				// On failure the list is left empty, so no items are loaded, every pipes cfg stays
				// null and the missing-pipes message below appears.
				log.ErrorFormat("Exception when loading components : {0}", ex.Message);
				cmpntEntities = new List<Config.Entities.Component>(); // to fill up below
			}

			// Fill the schematic drawing with all items and prepare pipes configurations
			drawingCtrl.SupressRedraws = true;
			drawingCtrl.EditMode = true;

			// These counts size the control's value arrays below. Example: three items with
			// measured values and one with a setpoint give arrays of length 3 and 1.
			int nrMsrdVals = 0;
			int nrSetpVals = 0;

			// Reset so the null checks in the switch keep the first configuration of each size;
			// later ones of the same size are skipped.
			pipesScfg = null;
			pipesMcfg = null;
			pipesLcfg = null;
			pipesXLcfg = null;


			foreach(Component entity in cmpntEntities)
			{
				IComponentCfg cmpntCfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(entity);

				// Drawing items go to the list box and the control in the same order. Pipes
				// configurations are not listed as items, and every other component kind is
				// ignored.
				if(cmpntCfg is IDrawingItem)
				{
					IDrawingItem item = cmpntCfg as IDrawingItem;
					itemsListBox.Items.Add(item.Name);
					drawingCtrl.AddItem(item);
					if(cmpntCfg is IDrawingItemWithMeasuredVal) nrMsrdVals++;
					if(cmpntCfg is IDrawingItemWithSetpoint) nrSetpVals++;
				}
				else if(cmpntCfg is Configuration)  // Various.Drawing.Pipes.Configuration
				{
					Configuration cfg = cmpntCfg as Configuration;

					// Sizes other than S, M, L and XL are not stored.
					switch(cfg.Sz)
					{
					case Sz.S: if(pipesScfg == null) pipesScfg = cfg;  break;
					case Sz.M: if(pipesMcfg == null) pipesMcfg = cfg;  break;
					case Sz.L : if(pipesLcfg == null) pipesLcfg = cfg;  break;
					case Sz.XL: if(pipesXLcfg == null) pipesXLcfg = cfg; break;
					}
				}
			}

			// With a size missing, the control keeps its empty pipe array for that size. Adding or
			// deleting a pipe of that size does nothing, because the matching cfg is null.
			if(pipesScfg == null || pipesMcfg == null || pipesLcfg == null || pipesXLcfg == null)
			{
				MessageBox.Show("Missing at least one 'pipes' component");
			}
			if(pipesScfg != null) drawingCtrl.PipesS = pipesScfg.Pipes;
			if(pipesMcfg != null) drawingCtrl.PipesM = pipesMcfg.Pipes;
			if(pipesLcfg != null) drawingCtrl.PipesL = pipesLcfg.Pipes;
			if(pipesXLcfg != null) drawingCtrl.PipesXL = pipesXLcfg.Pipes;


			// Ensure that there are enough structures to store all values
			drawingCtrl.Route = (UInt128)0;
			// These arrays are only sized here; their elements keep default values (false, 0,
			// null).
			drawingCtrl.MsrmntAvailableFlags = new bool[nrMsrdVals];
			drawingCtrl.MeasuredValues = new double[nrMsrdVals];
			drawingCtrl.AltStrings = new string[nrMsrdVals];
			drawingCtrl.Setpoints = new double[nrSetpVals];

			drawingCtrl.SupressRedraws = false;
		}



		/// <summary>
		/// Builds the window title from the current selection. A selected item element shows the
		/// item's name and its absolute position, body plus offset; for example, a Label with X=40
		/// and LblX=3 shows 43. Without one, it shows the temporary pipe if any, else the bare
		/// title.
		/// </summary>
		private void UpdateTitle()
		{
			Pipe pipe;
			IDrawingItem item = drawingCtrl.SelectedItem;

			if(item != null)
			{
				switch(drawingCtrl.SelectedElement)
				{
				case Element.Body:
					Text = String.Format("{0}:  {1}  {2}  [{3}, {4}]  {5}  {6}  {7}",
						Strings.Schematic_drawing, item.Name, item.Shape, item.X, item.Y, item.Sz, item.Orient, item.Flip ? "flip" : "");
					return;

				case Element.Label:
					Text = String.Format("{0}:  {1}  {2}  [{3}, {4}]",
						Strings.Schematic_drawing, item.Name, "Label", item.X + item.LblX, item.Y + item.LblY);
					return;

				case Element.MeasuredVal:
					// If the item lacks a measured value, both offsets are 0 and the body position
					// is shown.
					IDrawingItemWithMeasuredVal msrdItem = drawingCtrl.SelectedItem as IDrawingItemWithMeasuredVal;
					int msrdX = msrdItem != null ? msrdItem.MsrdX : 0;
					int msrdY = msrdItem != null ? msrdItem.MsrdY : 0;
					Text = String.Format("{0}:  {1}  {2}  [{3}, {4}]",
						Strings.Schematic_drawing, item.Name, item.Shape, item.X + msrdX, item.Y + msrdY);
					return;

				case Element.Setpoint:
					IDrawingItemWithSetpoint stptItem = drawingCtrl.SelectedItem as IDrawingItemWithSetpoint;
					int setpX = stptItem != null ? stptItem.SetpX : 0;
					int setpY = stptItem != null ? stptItem.SetpY : 0;
					Text = String.Format("{0}:  {1}  {2}  [{3}, {4}]",
						Strings.Schematic_drawing, item.Name, item.Shape, item.X + setpX, item.Y + setpY);
					return;
				}
			}

			// Reached when no item is selected or the selected element is none of the four cases
			// above.
			if((pipe = drawingCtrl.GetTempPipe()) != null)
			{
				this.Text = String.Format("{0}:  Pipe {1}  size={2}",
						Strings.Schematic_drawing, pipe.ToString(), pipe.Sz);
			}
			else
			{
				Text = Strings.Schematic_drawing;
			}
		}



		#region Shared buttons, radio buttons, listbox
		/// <summary>
		/// Enables every edit control and sets unlocked. Nothing in this form disables them again.
		/// </summary>
		private void Unlocked(object sender, EventArgs e)
		{
			unlocked = true;

			deletePipeButton.Enabled = true;
			cwButton.Enabled = true;
			ccwButton.Enabled = true;
			upButton.Enabled = true;
			downButton.Enabled = true;
			leftButton.Enabled = true;
			rightButton.Enabled = true;
			mirrorButton.Enabled = true;
			sizeButton.Enabled = true;
			autoRadioButton.Enabled = true;
			bodyRadioButton.Enabled = true;
			labelRadioButton.Enabled = true;
			measuredValRadioButton.Enabled = true;
			setpointRadioButton.Enabled = true;
			pipeSRadioButton.Enabled = true;
			pipeMRadioButton.Enabled = true;
			pipeLRadioButton.Enabled = true;
			pipeXLRadioButton.Enabled = true;
			itemsListBox.Enabled = true;
			drawingCtrl.EditMode = true;

			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Saving runs first. On failure the dialog stays open and window settings are not saved;
		/// on success they are saved before closing with OK.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			if(!SaveDBChanges(session))
			{
				MessageBox.Show(Strings.Cannot_save_changes, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SaveUISettings();
			DialogResult = DialogResult.OK;
			Close();
		}



		/// <summary>
		/// Window settings are saved before the question, so they are kept even when the user
		/// answers No and stays.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			SaveUISettings();
			if(MessageBox.Show(Strings.Changes_will_be_lost_Do_you_want_to_proceed, Strings.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}



		/// <summary>
		/// Lets the user pick a component class and gives its default config a unique numbered name
		/// and the next ItemNr. After editing in ComponentParametersDlg, the result is registered
		/// with the session and, if it is a drawing item, added to the drawing.
		/// </summary>
		private void addButton_Click(object sender, EventArgs e)
		{
			if(selectComponentTypeDlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}


			IComponentCfg cfg = selectComponentTypeDlg.SlctdCmpntFactory.DefaultConfig();

			// Find a unique name. 'cfg' currently has default name for the selected component
			// type like "Cell", "Heater", "Result", etc. We'll suffix it with 1, 2, 3, etc.,
			// until we arrive at a name that is not currently in the configuration.
			int nr = 1;
			// Tries suffixes 1 to 99. Example: with Heater1 and Heater2 taken, Heater3 is chosen.
			// If all 99 are taken, cfg keeps its default name. Names are compared with ordinal,
			// case-sensitive ==.
			do
			{
				string candName = string.Format("{0}{1}", cfg.Name, nr);
				bool nameFound = false;

				foreach (Component ce in cmpntEntities)
				{
					if (ce.Name == candName)
					{
						nameFound = true;
						break;
					}
				}
				if (!nameFound)    // utilize this candidate name
				{
					cfg.Name = candName;
					break;
				}

				nr++;
			} while (nr < 100); // avoid endless loop (if 99 of something is already too much forget about it anyway)


			// Open the parameters dialog
			IComponentCfgCtrl ctrl = cfg.GetControl(cmpntEntities);
			ctrl.Config = cfg;  // We get back a clone anyway

			// Numbers after the last entity, which is the highest because the list is in ItemNr
			// order and Add appends. Example: a last ItemNr of 17 gives 18; an empty list gives 1.
			ctrl.Config.ItemNr = cmpntEntities.Count > 0 ? cmpntEntities[cmpntEntities.Count - 1].ItemNr + 1 : 1;

			ComponentParametersDlg parametersDlg = new ComponentParametersDlg(this, GID.None);
			parametersDlg.CmpntEntities = cmpntEntities;
			parametersDlg.ComponentCfgCtrl = ctrl;
			parametersDlg.UnlockAfterStart = true;

			if(parametersDlg.ShowDialog() == DialogResult.OK)
			{
				// Save new configuration entity to the database. Get back the ID entity. Store it
				// in the configuration object, so we don't create further entities if user doesn't exits.
				Config.Entities.Component entity = parametersDlg.Config.CreateDbEntity();
				cmpntEntities.Add(entity);
				session.SaveOrUpdate(entity);
				parametersDlg.Config.Id = entity.Id;

				// Only drawing items reach the control and list box. Setting SelectedIndex raises
				// itemsListBox_SelectedIndexChanged, which selects the new item in the control.
				IDrawingItem item = parametersDlg.Config as IDrawingItem;
				if(item != null)
				{
					drawingCtrl.AddItem(item);
					itemsListBox.Items.Add(item.Name);
					itemsListBox.SelectedIndex = itemsListBox.Items.Count - 1;
				}
			}
		}
		#endregion Shared buttons, radio buttons, listbox



		#region UI settings
		/// <summary>
		/// A stored width or height of zero or less, or a left or top of exactly zero, falls back
		/// to a default. Example: width 0 gives 850, while left -50 is kept.
		/// </summary>
		private void LoadFormPosition()
		{
			LocalSettings ls = Program.LocalSettings;

			if(ls != null)
			{
				Width = ls.SchDrawingDlgWidth > 0 ? ls.SchDrawingDlgWidth : 850;
				Height = ls.SchDrawingDlgHeight > 0 ? ls.SchDrawingDlgHeight : 500;
				Left = ls.SchDrawingDlgLeft != 0 ? ls.SchDrawingDlgLeft : 200;
				Top = ls.SchDrawingDlgTop != 0 ? ls.SchDrawingDlgTop : 100;
			}
		}



		/// <summary>
		/// In a non-normal window state, RestoreBounds supplies the normal-state bounds, so the
		/// stored values are those the window returns to. ls.Save runs only when at least one
		/// stored value differs.
		/// </summary>
		private void SaveUISettings()
		{
			bool maximized = WindowState == FormWindowState.Maximized;
			int left = WindowState == FormWindowState.Normal ? Location.X : RestoreBounds.Left;
			int top = WindowState == FormWindowState.Normal ? Location.Y : RestoreBounds.Top;
			int width = WindowState == FormWindowState.Normal ? Size.Width : RestoreBounds.Width;
			int height = WindowState == FormWindowState.Normal ? Size.Height : RestoreBounds.Height;

			LocalSettings ls = Program.LocalSettings;

			if(ls != null && (ls.SchDrawingDlgMaximized != maximized
									|| ls.SchDrawingDlgLeft != left || ls.SchDrawingDlgTop != top
									|| ls.SchDrawingDlgWidth != width || ls.SchDrawingDlgHeight != height))
			{
				ls.SchDrawingDlgMaximized = maximized;
				ls.SchDrawingDlgLeft = left;
				ls.SchDrawingDlgTop = top;
				ls.SchDrawingDlgWidth = width;
				ls.SchDrawingDlgHeight = height;

				ls.Save();
			}
		}
		#endregion UI settings



		#region Database interface, commit changes
		/// <summary>
		/// Walks cmpntEntities in order. The n-th drawing-item entity is paired with the n-th item
		/// of drawingCtrl.GetItems(), and each pipes entity takes the control's array for its size.
		/// An entity is written when it is new (Id 0), or when its name matches the regenerated
		/// entity and the parameter text differs.
		/// </summary>
		private bool SaveDBChanges(ISession session)
		{
			using(ITransaction transaction = session.BeginTransaction())
			{
				try
				{
					int itemIndex = 0;

					foreach(Component entity in cmpntEntities)
					{
						IComponentCfg cmpntCfg = MelsaviaComponents.CmpntCfgFromCmpntEntity(entity);

						// The count check stops pairing once the control has no more items for the
						// remaining drawing-item entities.
						if(cmpntCfg is IDrawingItem && itemIndex < drawingCtrl.GetItems().Count)
						{
							// Update only its parameters, the 'nr' and 'name' we keep from the original configuration
							Config.Entities.Component newEntity = (drawingCtrl.GetItems()[itemIndex++] as IComponentCfg).CreateDbEntity();

							// Example: an unmoved item regenerates the same Parameters text and is
							// skipped; a moved item yields different text and is saved.
							if(entity.Id == 0 || (entity.Name == newEntity.Name && entity.Parameters != newEntity.Parameters))
							{
								entity.Parameters = newEntity.Parameters;
								session.SaveOrUpdate(entity);
							}
						}

						// Every pipes entity of a size receives the control's array for that size,
						// including ones Load did not keep as the first of their size.
						if(cmpntCfg is MELSAVIA.Rig.Various.Drawing.Pipes.Configuration)
						{
							MELSAVIA.Rig.Various.Drawing.Pipes.Configuration pCfg = cmpntCfg as MELSAVIA.Rig.Various.Drawing.Pipes.Configuration;

							switch(pCfg.Sz)
							{
							case Sz.S: pCfg.Pipes = drawingCtrl.PipesS;  break;
							case Sz.M: pCfg.Pipes = drawingCtrl.PipesM; break;
							case Sz.L: pCfg.Pipes = drawingCtrl.PipesL; break;
							case Sz.XL : pCfg.Pipes = drawingCtrl.PipesXL; break;
							}

							// Update only its parameters, the 'nr' and 'name' we keep from the original configuration
							Config.Entities.Component newEntity = pCfg.CreateDbEntity();

							if(entity.Id == 0 || (entity.Name == newEntity.Name && entity.Parameters != newEntity.Parameters))
							{
								entity.Parameters = newEntity.Parameters;
								session.SaveOrUpdate(entity);
							}
						}
					}

					// The transaction is committed before the session is flushed. Any exception in
					// the loop rolls back every entity change from this pass and returns false;
					// okButton_Click then reports the failure and keeps the dialog open.
					transaction.Commit();
					session.Flush();
					return true;
				}
				catch (Exception ex)
				{
					transaction.Rollback();
					log.ErrorFormat("Exception when saving components : {0}", ex.Message);
					return false;
				}
			}
		}

		#endregion Database interface, commit changes


		#region Edit details - by rotating, flipping and moving
		/// <summary>
		/// Ignored until unlocked. The chosen name is looked up in Name2Item, and the radio buttons
		/// pick the element. Label selects the label; measured value or setpoint is selected only
		/// if the item has one, else the body. Auto, Body and the pipe modes select the body.
		/// </summary>
		private void itemsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!unlocked)
			{
				return;
			}

			string name = itemsListBox.SelectedItem.ToString();

			IDrawingItem item;
			if(drawingCtrl.Name2Item.TryGetValue(name, out item))
			{
				drawingCtrl.SelectedItem = item;
				
				switch(GetSelection())
				{
				case Selection.Label: 
					drawingCtrl.SelectedElement = Element.Label; // this allows rotation of item itself, which is rotated together with the label 
					break;
				case Selection.MeasuredVal: 
					drawingCtrl.SelectedElement = item is IDrawingItemWithMeasuredVal ? Element.MeasuredVal : Element.Body;  // this allows rotation of item itself
					break;
				case Selection.Setpoint:
					drawingCtrl.SelectedElement = item is IDrawingItemWithSetpoint ? Element.Setpoint : Element.Body;  // this allows rotation of item itself
					break;
				default:
					drawingCtrl.SelectedElement = Element.Body;  // this allows rotation of item itself
					break;
				}
			}
			else
			{
				drawingCtrl.SelectedItem = null;
			}

			UpdateTitle();
		}



		/// <summary>
		/// Buttons are checked in a fixed order. Auto is the fallback, which also covers
		/// autoRadioButton itself.
		/// </summary>
		private Selection GetSelection()
		{
			if(bodyRadioButton.Checked) return Selection.Body;
			if(labelRadioButton.Checked) return Selection.Label;
			if(measuredValRadioButton.Checked) return Selection.MeasuredVal;
			if(setpointRadioButton.Checked) return Selection.Setpoint;
			if(pipeSRadioButton.Checked) return Selection.PipeS;
			if(pipeMRadioButton.Checked) return Selection.PipeM;
			if(pipeLRadioButton.Checked) return Selection.PipeL;
			if(pipeXLRadioButton.Checked) return Selection.PipeXL;
			return Selection.Auto;
		}



		/// <summary>
		/// Assumes Orient declares R first and Up last, with the other directions in clockwise
		/// order between them (R, Dn, L, Up); the increment relies on that order.
		/// </summary>
		private Orient RotateCW(Orient orient)
		{
			if(orient == Orient.Up) return Orient.R;
			return ++orient;
		}



		private Orient RotateCCW(Orient orient)
		{
			// Mirror of RotateCW: R wraps to Up, and any other value steps back one.
			if(orient == Orient.R) return Orient.Up;
			return --orient;
		}



		/// <summary>
		/// The meter shapes that SchematicDrawing draws as text only (no footprint, no picture):
		/// the label and the measured value of such an item are moved together.
		/// </summary>
		private static bool IsTextOnlyMeter(IDrawingItem item)
		{
			return item.Shape == Shape.TempM || item.Shape == Shape.PressM || item.Shape == Shape.ElectricM ||
				   item.Shape == Shape.ParallelFlowM || item.Shape == Shape.Ambient;
		}



		/// <summary>
		/// Button steps use the same isLargeStep size as the arrow keys.
		/// </summary>
		private void leftButton_Click(object sender, EventArgs e)
		{
			StepLeft(isLargeStep);
		}



		private void rightButton_Click(object sender, EventArgs e)
		{
			StepRight(isLargeStep);
		}




		private void upButton_Click(object sender, EventArgs e)
		{
			StepUp(isLargeStep);
		}



		private void downButton_Click(object sender, EventArgs e)
		{
			StepDown(isLargeStep);
		}



		/// <summary>
		/// Once unlocked, the four bare arrow keys step the selection and return true, marking the
		/// key as handled so normal arrow processing does not run. Shift+Up is not equal to
		/// Keys.Up, so it does not step and only turns large steps on. A key with Control turns
		/// them off; with both Shift and Control it ends off, because Control is tested last.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(!unlocked)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			if(keyData == Keys.Up)
			{
				StepUp(isLargeStep);
				return true;
			}
			if(keyData == Keys.Down)
			{
				StepDown(isLargeStep);
				return true;
			}
			if(keyData == Keys.Left)
			{
				StepLeft(isLargeStep);
				return true;
			}
			if(keyData == Keys.Right)
			{
				StepRight(isLargeStep);
				return true;
			}

			if((keyData & Keys.Shift) != 0)
			{
				isLargeStepLabel.Visible = isLargeStep = true;
			}
			if((keyData & Keys.Control) != 0)
			{
				isLargeStepLabel.Visible = isLargeStep = false;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}



		/// <summary>
		/// Bodies move in units of 10 (80 for a large step) and are clamped at 0; other elements
		/// move their offsets by 1 (8 when large). Example: X=30 with a large step gives -50,
		/// clamped to 0.
		/// </summary>
		private void StepLeft(bool large = false)
		{
			IDrawingItem item = drawingCtrl.SelectedItem;

			if (item == null)
			{
				return;
			}

			int d = large ? 8 : 1;

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body: 
				item.X -= d * 10;
				if(item.X < 0) item.X = 0;
				break;

			case Element.Label: 
				// For text-only meter items with a measured value (IsTextOnlyMeter), the label and
				// measured value move together. A small step shifts LblX and MsrdX by 1 within
				// 0..9; past the edge the body jumps 10 and both offsets wrap by 9. Example: X=20,
				// LblX=0, one step left gives X=10, LblX=9, so the label moves one unit overall. A
				// large step moves only the body by 10.
				if(item is IDrawingItemWithMeasuredVal && IsTextOnlyMeter(item))
				{
					if(!large && item.LblX > 0)
					{
						item.LblX--;
						(item as IDrawingItemWithMeasuredVal).MsrdX--;
					}
					else if(!large && item.X >= 10)
					{
						item.X -= 10;
						item.LblX += 9;
						(item as IDrawingItemWithMeasuredVal).MsrdX += 9;
					}
					else if(item.X >= 10)
					{
						// Reached by a large step, or by a small step when LblX is 0 and X is
						// below 10. With X below 10, neither kind of step changes anything here.
						item.X -= 10;
					}
				}
				else item.LblX -= d;
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = item as IDrawingItemWithMeasuredVal;
				// An item without a measured value is left unchanged, but the title update and
				// redraw below still run.
				if(msrdItem != null) msrdItem.MsrdX -= d;
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = item as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpX -= d;
				break;

			default:
				// Pipe or no element selected: nothing moves and no redraw happens.
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Same units as StepLeft, but body X has no upper limit.
		/// </summary>
		private void StepRight(bool large = false)
		{
			IDrawingItem item = drawingCtrl.SelectedItem;

			if (item == null)
			{
				return;
			}

			int d = large ? 8 : 1;

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body: 
				item.X += d * 10;
				break;

			case Element.Label: 
				// For text-only meters, a small step moves LblX and MsrdX within 0..9 and wraps
				// into the body. Example: X=20, LblX=9 becomes X=30, LblX=0. A large step moves
				// only X, by 10 rather than 80.
				if(item is IDrawingItemWithMeasuredVal && IsTextOnlyMeter(item))
				{
					if(!large && item.LblX < 9)
					{
						item.LblX++;
						(item as IDrawingItemWithMeasuredVal).MsrdX++;
					}
					else if(!large)
					{
						item.X += 10;
						item.LblX -= 9;
						(item as IDrawingItemWithMeasuredVal).MsrdX -= 9;
					}
					else
					{
						item.X += 10;
					}
				}

				else item.LblX += d;
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = item as IDrawingItemWithMeasuredVal;
				if(msrdItem != null) msrdItem.MsrdX += d;
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = item as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpX += d;
				break;

			default:
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Same scheme as StepLeft on the Y axis: up decreases Y, and a body is clamped at Y=0.
		/// </summary>
		private void StepUp(bool large = false)
		{
			IDrawingItem item = drawingCtrl.SelectedItem;

			if (item == null)
			{
				return;
			}

			int d = large ? 8 : 1;

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body:
				item.Y -= d * 10;
				if(item.Y < 0) item.Y = 0;
				break;

			case Element.Label: 
				// Example: Y=10, LblY=0, one small step up gives Y=0, LblY=9. With Y below 10 and
				// LblY at 0, nothing changes.
				if(item is IDrawingItemWithMeasuredVal && IsTextOnlyMeter(item))
				{
					if(!large && item.LblY > 0)
					{
						item.LblY--;
						(item as IDrawingItemWithMeasuredVal).MsrdY--;
					}
					else if(!large && item.Y >= 10)
					{
						item.Y -= 10;
						item.LblY += 9;
						(item as IDrawingItemWithMeasuredVal).MsrdY += 9;
					}
					else if(item.Y >= 10)
					{
						item.Y -= 10;
					}
				}
				else item.LblY -= d;
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = item as IDrawingItemWithMeasuredVal;
				if(msrdItem != null) msrdItem.MsrdY -= d;
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = item as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpY -= d;
				break;

			default:
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Same scheme as StepRight on the Y axis; body Y has no upper limit.
		/// </summary>
		private void StepDown(bool large = false)
		{
			IDrawingItem item = drawingCtrl.SelectedItem;

			if (item == null)
			{
				return;
			}

			int d = large ? 8 : 1;

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body: 
				item.Y += d * 10;
				break;

			case Element.Label: 
				if(item is IDrawingItemWithMeasuredVal && IsTextOnlyMeter(item))
				{
					if(!large && item.LblY < 9)
					{
						item.LblY++;
						(item as IDrawingItemWithMeasuredVal).MsrdY++;
					}
					else if(!large)
					{
						item.Y += 10;
						item.LblY -= 9;
						(item as IDrawingItemWithMeasuredVal).MsrdY -= 9;
					}
					else
					{
						item.Y += 10;
					}
				}

				else item.LblY += d;
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = item as IDrawingItemWithMeasuredVal;
				if(msrdItem != null) msrdItem.MsrdY += d;
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = item as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpY += d;
				break;

			default:
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Each element has its own orientation, so rotating a label, measured value or setpoint
		/// leaves the body's Orient unchanged. A pipe or no selected element returns without a
		/// redraw.
		/// </summary>
		private void cwButton_Click(object sender, EventArgs e)
		{
			if(drawingCtrl.SelectedItem == null)
			{
				return;
			}

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body:
				drawingCtrl.SelectedItem.Orient = RotateCW(drawingCtrl.SelectedItem.Orient);
				break;

			case Element.Label: 
				drawingCtrl.SelectedItem.LblOrient = RotateCW(drawingCtrl.SelectedItem.LblOrient);
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = drawingCtrl.SelectedItem as IDrawingItemWithMeasuredVal;
				if(msrdItem != null) msrdItem.MsrdOrient = RotateCW(msrdItem.MsrdOrient);
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = drawingCtrl.SelectedItem as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpOrient = RotateCW(sepItem.SetpOrient);
				break;

			default:
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		private void ccwButton_Click(object sender, EventArgs e)
		{
			if(drawingCtrl.SelectedItem == null)
			{
				return;
			}

			switch(drawingCtrl.SelectedElement)
			{
			case Element.Body:
				drawingCtrl.SelectedItem.Orient = RotateCCW(drawingCtrl.SelectedItem.Orient);
				break;

			case Element.Label: 
				drawingCtrl.SelectedItem.LblOrient = RotateCCW(drawingCtrl.SelectedItem.LblOrient);
				break;

			case Element.MeasuredVal: 
				IDrawingItemWithMeasuredVal msrdItem = drawingCtrl.SelectedItem as IDrawingItemWithMeasuredVal;
				if(msrdItem != null) msrdItem.MsrdOrient = RotateCCW(msrdItem.MsrdOrient);
				break;

			case Element.Setpoint:
				IDrawingItemWithSetpoint sepItem = drawingCtrl.SelectedItem as IDrawingItemWithSetpoint;
				if(sepItem != null) sepItem.SetpOrient = RotateCCW(sepItem.SetpOrient);
				break;

			default:
				return;
			}

			UpdateTitle();
			drawingCtrl.Redraw();
		}



		/// <summary>
		/// Flip applies only when the body is the selected element; otherwise the click does
		/// nothing.
		/// </summary>
		private void mirrorButton_Click(object sender, EventArgs e)
		{
			if(drawingCtrl.SelectedItem != null && drawingCtrl.SelectedElement == Element.Body)
			{
				drawingCtrl.SelectedItem.Flip = !drawingCtrl.SelectedItem.Flip;
				UpdateTitle();
				drawingCtrl.Redraw();
			}
		}



		private void sizeButton_Click(object sender, EventArgs e)
		{
			// Size changes only when the body is the selected element.
			if(drawingCtrl.SelectedItem != null && drawingCtrl.SelectedElement == Element.Body)
			{
				IDrawingItem item = drawingCtrl.SelectedItem;
				Sz sz = item.Sz;
				// Steps to the next size. At Sz.Count it wraps: junctions go back to None (the
				// zero-size junction), other items to S, so only junctions can use None.
				item.Sz = ++sz;

				if(drawingCtrl.SelectedItem.Sz == Sz.Count)
				{
					if(drawingCtrl.SelectedItem is MELSAVIA.Rig.Various.Drawing.Junction.Configuration)
						drawingCtrl.SelectedItem.Sz = Sz.None;
					else
						drawingCtrl.SelectedItem.Sz = Sz.S;
				}

				UpdateTitle();
				drawingCtrl.Redraw();
			}
		}
		#endregion Edit details - by rotating, flipping and moving



		#region Pipes - delete, create, etc.
		private void deletePipeButton_Click(object sender, EventArgs e)
		{
			DeleteSelectedPipe();
		}


		/// <summary>
		/// Removes the temporary pipe's text from the pipes configuration of its size, matching by
		/// exact string, and gives the shorter array to the control. Only the first match is
		/// removed; for example, lines [a, b, b] deleting b give [a, b].
		/// </summary>
		private void DeleteSelectedPipe()
		{
			Pipe del = drawingCtrl.GetTempPipe();

			if(del != null)
			{
				Configuration cfg = null;

				switch(del.Sz)
				{
				case Sz.S: cfg = pipesScfg; break;
				case Sz.M: cfg = pipesMcfg; break;
				case Sz.L: cfg = pipesLcfg; break;
				case Sz.XL: cfg = pipesXLcfg; break;
				}

				if(cfg != null)
				{
					string[] lines = cfg.Pipes;
					int deleteIndex = -1;

					for(int i = 0; i < lines.Length; i++)
					{
						if(lines[i] == del.ToString())
						{
							deleteIndex = i;
							break;
						}
					}

					if(deleteIndex >= 0)
					{
						// A new array one shorter replaces the old one, and the non-matching lines
						// are copied across in order.
						cfg.Pipes = new string[lines.Length - 1];
						int j = 0;

						for(int i = 0; i < lines.Length; i++) // excluding deleted line
						{
							if(i != deleteIndex) cfg.Pipes[j++] = lines[i];
						}

						switch(del.Sz)
						{
						case Sz.S: drawingCtrl.PipesS = cfg.Pipes; break;
						case Sz.M: drawingCtrl.PipesM = cfg.Pipes; break;
						case Sz.L: drawingCtrl.PipesL = cfg.Pipes; break;
						case Sz.XL: drawingCtrl.PipesXL = cfg.Pipes; break;
						}
					}
				}

				// Runs whether or not a line was removed, so the temporary pipe disappears even
				// when no cfg or no match exists.
				drawingCtrl.ClearTempPipe();
			}
		}



		/// <summary>
		/// Maps the radio selection to the element kinds to search, then asks the control for the
		/// element under the click. A hit pipe becomes the temporary pipe and the item selection is
		/// cleared. A hit item element is selected and the temporary pipe is cleared. An empty
		/// click clears both, if anything was selected.
		/// </summary>
		private void drawingCtrl_MouseClick(object sender, MouseEventArgs e)
		{
			IDrawingItem item;
			Pipe pipe;
			int nodeIndex;
			Element sensitiveFor;  // where to search
			Selection selection = GetSelection();

			switch(selection)
			{
			case Selection.Auto: sensitiveFor = Element.Body | Element.Label | Element.MeasuredVal | Element.Setpoint; break;
			case Selection.Body: sensitiveFor = Element.Body; break;
			case Selection.Label: sensitiveFor = Element.Label; break;
			case Selection.MeasuredVal: sensitiveFor = Element.MeasuredVal; break;
			case Selection.Setpoint: sensitiveFor = Element.Setpoint; break;
			
			case Selection.PipeS: 
			case Selection.PipeM: 
			case Selection.PipeL: 
			case Selection.PipeXL:
				sensitiveFor = Element.Pipe; break;

			default: sensitiveFor = Element.All; break;
			}


			Element element = drawingCtrl.FindElement(e.X, e.Y, sensitiveFor, out item, out pipe, out nodeIndex);

			if(element == Element.Pipe)
			{
				drawingCtrl.SupressRedraws = true;
				drawingCtrl.SelectedItem = null;
				drawingCtrl.ShowTempPipe(pipe);
				drawingCtrl.SupressRedraws = false;
			}
			else if((element & Element.AnyItemElement) != 0)
			{
				drawingCtrl.SupressRedraws = true;
				drawingCtrl.SelectedItem = item;
				drawingCtrl.SelectedElement = element;
				drawingCtrl.ClearTempPipe();
				drawingCtrl.SupressRedraws = false;
			}
			else if(drawingCtrl.SelectedItem != null || drawingCtrl.GetTempPipe() != null) // click in empty area, clear selection
			{
				drawingCtrl.SupressRedraws = true;
				drawingCtrl.SelectedItem = null;
				drawingCtrl.ClearTempPipe();
				drawingCtrl.SupressRedraws = false;
			}
			
			UpdateTitle();
		}



		/// <summary>
		/// Also attached to the form's own MouseDown. In a pipe mode, a press on a node marks it as
		/// the start node that MouseUp needs.
		/// </summary>
		private void drawingCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			// Determine start node for a new user's Pipe

			Selection selection = GetSelection();

			if(selection == Selection.PipeS || selection == Selection.PipeM || selection == Selection.PipeL || selection == Selection.PipeXL)
			{
				IDrawingItem item;
				Pipe pipe;
				int nodeIndex;
				Element element = drawingCtrl.FindElement(e.X, e.Y, Element.Node, out item, out pipe, out nodeIndex);

				if(element == Element.Node)
				{
					drawingCtrl.ShowStartNode(item, nodeIndex);
				}
			}
		}



		/// <summary>
		/// Completes a pipe begun in MouseDown. A release on a node of a different item shows the
		/// new pipe and, once confirmed, appends its text to the pipes configuration of that size.
		/// The temporary pipe is cleared either way. Any other release clears the start node.
		/// </summary>
		private void drawingCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			// Determine end node and save a new user's Pipe, if any of the nodes change

			Selection selection = GetSelection();

			if(selection == Selection.PipeS || selection == Selection.PipeM || selection == Selection.PipeL || selection == Selection.PipeXL)
			{
				// XL is the last fallback, used only for PipeXL because the enclosing check admits
				// pipe modes only. Example: PipeM gives Sz.M.
				Sz sz = selection == Selection.PipeL ? Sz.L :
						selection == Selection.PipeM ? Sz.M :
						selection == Selection.PipeS ? Sz.S : Sz.XL;


				int nodeIndex;
				IDrawingItem item = drawingCtrl.GetStartNode(out nodeIndex);

				if(item != null)
				{
					int endNodeIndex;
					IDrawingItem endItem;
					Pipe toDelete;

					// The item != endItem check rejects a pipe between two nodes of the same item.
					if(drawingCtrl.FindElement(e.X, e.Y, Element.Node, out endItem, out toDelete, out endNodeIndex) == Element.Node && item != endItem)
					{
						// Determine the configuration component to be updated.

						Pipe pipe = new Pipe(item, nodeIndex, endItem, endNodeIndex, sz);

						drawingCtrl.SupressRedraws = true;
						drawingCtrl.ClearStartNode();
						drawingCtrl.ShowTempPipe(pipe);
						drawingCtrl.SupressRedraws = false;

						// Show a confirmation dialog
						if(MessageBox.Show("Do you want to save this edge?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							MELSAVIA.Rig.Various.Drawing.Pipes.Configuration cfg = null;

							switch(sz)
							{
							case Sz.S: cfg = pipesScfg; break;
							case Sz.M: cfg = pipesMcfg; break;
							case Sz.L: cfg = pipesLcfg; break;
							case Sz.XL: cfg = pipesXLcfg; break;
							}

							// With no configuration of this size, the confirmed pipe is dropped
							// and nothing is stored.
							if(cfg != null)
							{
								string[] lines = cfg.Pipes;
								// The array is grown by copying into a new one of length + 1; for
								// example, 3 lines become 4, with the new pipe's text last.
								cfg.Pipes = new string[lines.Length + 1];

								for(int i = 0; i < lines.Length; i++)
								{
									cfg.Pipes[i] = lines[i];
								}

								cfg.Pipes[lines.Length] = pipe.ToString();

								switch(sz)
								{
								case Sz.S: drawingCtrl.PipesS = cfg.Pipes; break;
								case Sz.M: drawingCtrl.PipesM = cfg.Pipes; break;
								case Sz.L: drawingCtrl.PipesL = cfg.Pipes; break;
								case Sz.XL: drawingCtrl.PipesXL = cfg.Pipes; break;
								}
							}
						}
						drawingCtrl.ClearTempPipe();
					}
					else
					{
						// No end node, or end node same as start node
						drawingCtrl.ClearStartNode();
					}
				}
			}
		}
		#endregion Pipes - delete, create, etc.

		

		/// <summary>
		/// Runs on every close, whether OK, Cancel or the window's close box. The main window's
		/// UpdateUser is called only when CurrentUser.Restore returns true.
		/// </summary>
		private void EditSchDrawingDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(CurrentUser.Restore(this))
			{
				Program.MainWnd.UpdateUser();
			}
		}
	}
}
