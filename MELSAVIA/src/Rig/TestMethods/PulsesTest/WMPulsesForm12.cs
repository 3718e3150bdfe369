/*
 * Shows live pulse counts for up to twelve water meters during a pulses test, each as a labelled
 * text box with a coloured bar painted beside it. The list-taking constructor records the meter
 * count and disabled flags, then packs the twelve designer slots into groups of the line size.
 * Progress events from Bridge are moved onto the UI thread, read each meter's pulse count from the
 * batch results, update the text and invalidate that row's bar. Paint then colours each bar green
 * when the count reaches the minimum and salmon otherwise. A force-close event cancels and closes
 * the form, and both Bridge handlers are detached on FormClosed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using Common;
using Results.Entities;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.UiBridge;

namespace MELSAVIA.Rig.TestMethods.PulsesTest
{
	public partial class WMPulsesForm12 : Form, IHasCompleted
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(WMPulsesForm12));

        const int MaxWMsCount = 12;    // max number of WMs

        private readonly int waterMetersCount;
        private readonly bool[] disabled;
        private int textBoxesCount;
        private Label[] labels;
        private TextBox[] pulsesCountTextBox;
        private Rectangle[] rects;
        private double[] pulsesCount;
        private double minPulsesCount;
        private bool completed;
        public bool Completed { get { return completed; } }


		public WMPulsesForm12()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ControlBox = false;
            // All twelve slots start in use; ShuffleTextBoxes may later lower this to the meter
            // count.
            textBoxesCount = MaxWMsCount;

            // group the controls together in order to make them easier to work with
            labels = new[] {
                wmPulsesCountLabel1, wmPulsesCountLabel2, wmPulsesCountLabel3, wmPulsesCountLabel4,
                wmPulsesCountLabel5, wmPulsesCountLabel6, wmPulsesCountLabel7, wmPulsesCountLabel8,
                wmPulsesCountLabel9, wmPulsesCountLabel10, wmPulsesCountLabel11, wmPulsesCountLabel12
            };
            pulsesCountTextBox = new[] { 
                wmPulsesCountTextBox1, wmPulsesCountTextBox2, wmPulsesCountTextBox3, wmPulsesCountTextBox4, 
                wmPulsesCountTextBox5, wmPulsesCountTextBox6, wmPulsesCountTextBox7,wmPulsesCountTextBox8, 
                wmPulsesCountTextBox9, wmPulsesCountTextBox10, wmPulsesCountTextBox11, wmPulsesCountTextBox12
            };
            rects = new Rectangle[MaxWMsCount];

            // set common properties
            for (int i = 0; i < MaxWMsCount; ++i)
            {
                int x = i % MaxWMsCount;
                int z = i / MaxWMsCount;

                // Since i stays below MaxWMsCount, z is always 0 and x equals i, so the bars form
                // one column at x 350, each 47 pixels lower; slot 2, for example, gets top 25 + 2
                // * 47 = 119.
                rects[i] = new Rectangle(350 + z * 557, 25 + x * 47, 230, 37);

            }
			completed = false;
			minPulsesCount = 1.0;
			StartForceCloseHandler();
			// Paired with the unsubscriptions in FormClosed, so a closed form stops receiving
			// Bridge events.
			Bridge.PulsesTestInProgressHandler += OnPulsesTestInProgressRelay;
			FormClosed += (s, e) =>
			{
				Bridge.PulsesTestInProgressHandler -= OnPulsesTestInProgressRelay;
				Bridge.CloseModelessFormHandler -= OnForceCloseRelay;
			};
		}

		private void OnPulsesTestInProgressRelay(object sender, PulsesTestInProgressEventArgs args)
		{
			// Invoke runs the handler synchronously on the UI thread, because controls may only be
			// changed there.
			if (InvokeRequired)
				Invoke(new EventHandler<PulsesTestInProgressEventArgs>(OnPulsesTestInProgress), new object[] { sender, args });
			else
				OnPulsesTestInProgress(sender, args);
		}
		
		public WMPulsesForm12(IList<IWaterMeter> waterMeters)
			: this()
		{
            waterMetersCount = waterMeters.Count;
            // Relies on this() having already built the labels, text box and rects arrays that get
            // rearranged.
            ShuffleTextBoxes(waterMetersCount, Data.LineSize);
            disabled = new bool[waterMetersCount];
			for(int i = 0; i < waterMetersCount; ++i)
			{
				disabled[i] = waterMeters[i].Disabled;
			}
				
			pulsesCount = new double[waterMetersCount];
		}

        private void ShuffleTextBoxes(int wmsCount, int lineSize)
        {
            // if we are fewer WMs than the text boxes, try to compact them.
            if (wmsCount < textBoxesCount && lineSize > 0)
            {
                // Example with wmsCount 5 and lineSize 3: iterationsCount = 7 / 3 = 2 and delta =
                // 7 / 2 = 3. The kept slots are 0, 1, 2, then 6, 7, which become slots 0 to 4.
                int iterationsCount = (wmsCount + lineSize - 1) / lineSize;
                int delta = (textBoxesCount - wmsCount) / iterationsCount;

                int n = 0;
                for (int m = 0; m < iterationsCount; ++m)
                {
                    for (int i = 0; i < lineSize && n < wmsCount; ++i)
                    {
                        // The source index is never below n, so the in-place copy always reads a
                        // slot before it is overwritten.
                        labels[n] = labels[m * lineSize + m * delta + i];
                        pulsesCountTextBox[n] = pulsesCountTextBox[m * lineSize + m * delta + i];
                        rects[n] = rects[m * lineSize + m * delta + i];
                        n++;
                    }
                }
                textBoxesCount = wmsCount;
            }
        }

        private void Localize()
        {
            Text = Resources.Strings.Water_Meter_States;
            for (int i = 0; i < textBoxesCount; i++)
            {
                labels[i].Text = string.Format("WM{0} {1}", i + 1, Resources.Strings.Pulses);
            }
        }

        private void WMPulsesForm12_Load(object sender, EventArgs e)
		{
            Localize();
            for (int i = 0; i < textBoxesCount; i++)
			{
				// A slot is shown unless disabled data exists for it and marks it disabled.
				labels[i].Visible = pulsesCountTextBox[i].Visible = disabled == null || i >= disabled.Length || !disabled[i];
				pulsesCountTextBox[i].Text = "---";
			}
        }
		
		private void OnPulsesTestInProgress(object sender, PulsesTestInProgressEventArgs args)
		{
			string testName = args.TestName;
			minPulsesCount = args.MinPulsesCount;
			ProcessData.BatchRslts.GetTestRslt(testName);
			// Capping to both counts keeps the loop within pulsesCount and within the batch's
			// positions.
			int wmsCount = Math.Min(waterMetersCount, ProcessData.BatchRslts.WMPositionsCount);
			for(int i = 0; i < wmsCount; ++i)
			{
				MeterTestRslt rslt = ProcessData.BatchRslts.GetMeterTestRslt(testName, i, CompoundMeterId.Compound);
				if (rslt != null)
				{
					// When the result is null, the previous count is kept, which is zero until a
					// result arrives.
					pulsesCount[i] = rslt.PulsesMeter;
				}
			}
			Redraw();			
		}
	
		private void Redraw()
		{
			for(int i = 0; pulsesCount != null && i < textBoxesCount && i < pulsesCount.Length; i++)
			{
				pulsesCountTextBox[i].Text = pulsesCount[i].ToString("F0");
				// Only the bar's rectangle is invalidated, so Paint repaints just that row's
				// colour.
				Invalidate(rects[i]);
			}
		}

		private void WMPulsesForm12_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			for(int i = 0; i < waterMetersCount; i++)
			{
		        if (!disabled[i])
				{
					PaintOne(g, rects[i], pulsesCount[i], minPulsesCount);
				}
			}
		}
		
		private void PaintOne(Graphics g, Rectangle r, double value, double limLo)
		{
			// Takes the middle third of the slot; for the 230-pixel width that is 76 pixels,
			// starting 76 pixels in.
			Rectangle mid  = new Rectangle(r.Left + (r.Width / 3), r.Top, r.Width / 3, r.Height);


			Brush irons = new SolidBrush(Color.FromName("Salmon"));
			Brush carts = new SolidBrush(Color.FromName("LightGreen"));

			// A count equal to the minimum counts as reached and is painted green.
			if (value >= limLo){
				g.FillRectangle(carts, mid);
			} else {
				g.FillRectangle(irons, mid);
			}
		}

        public void StartForceCloseHandler()
        {
            Bridge.CloseModelessFormHandler += OnForceCloseRelay;
        }

        private void OnForceCloseRelay(object sender, EventArgs args)
        {
            if (InvokeRequired)
                Invoke(new EventHandler<EventArgs>(OnForceClose), new object[] { sender, args });
            else
                OnForceClose(sender, args);
        }

        private void OnForceClose(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel; // replace to OK if the method should report "DONE, ALL IS GOOD"  
            Close();
        }
    }
}
