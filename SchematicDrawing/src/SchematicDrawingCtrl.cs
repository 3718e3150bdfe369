/*
 * Renders a piping schematic as a WinForms control and maps mouse positions back to what was
 * drawn. Items come in through AddItem, which, outside edit mode, also adds their shape nodes and
 * internal edges to a shared Graph. Pipes arrive as strings through the four size-specific pipe
 * properties, and JoinPipeListsEtc merges them and adds their edges the first time the graph is
 * not yet Completed. Setting Route reconfigures route-coupled edges and reruns Dijkstra; the
 * resulting node distances pick dry, water or vacuum pens and images at paint time. Each paint
 * rebuilds ItemElementRectangles, which FindElement searches later, and every setter goes through
 * Redraw, which does nothing while SupressRedraws is true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;
using Dirichlet.Numerics;

using System.Drawing.Imaging;

namespace SchematicDrawing
{
    public partial class SchematicDrawingCtrl : UserControl
    {
        public bool BenchControlMode { get; set; }

        /// <summary>
        /// Switches the control between editing and live display. When it is true, AddItem builds
        /// no graph nodes, JoinPipeListsEtc adds no pipe edges, and pipes are painted dry. Hidden
        /// junctions and the hidden selected item are still drawn, and node triangles, the
        /// temporary pipe and red selection frames appear.
        /// </summary>
        public bool EditMode { get; set; } = false;

        private bool supressRedraws = false;
        /// <summary>
        /// Switching from true to false merges the pipe lists and repaints once, so a batch of pipe
        /// setters run while suppressed costs one join and one paint. Switching to true only stops
        /// Redraw from invalidating. Setting the current value again does nothing.
        /// </summary>
        public bool SupressRedraws
        {
            get { return supressRedraws; }
            set
            {
                if (supressRedraws != value)
                {
                    supressRedraws = value;
                    if (!supressRedraws)
                    {
                        JoinPipeListsEtc();
                        Redraw();
                    }
                }
            }
        }

        IDrawingItem selectedItem = null;
        /// <summary>
        /// The selection is compared by reference. Paint uses it only to decide where the red frame
        /// goes and whether a hidden item is still drawn in edit mode.
        /// </summary>
        public IDrawingItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    Redraw();
                }
            }
        }

        Element selectedElement = Element.None;
        /// <summary>
        /// Together with SelectedItem, this decides which of the body, measured value, setpoint or
        /// label gets the red selection frame.
        /// </summary>
        public Element SelectedElement
        {
            get { return selectedElement; }
            set
            {
                if (selectedElement != value)
                {
                    selectedElement = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// A 128-bit mask. DrawItem reads bit BitNr of a route-based item to decide whether that
        /// item counts as closed, and the item's Inverted flag reverses the sense of the bit.
        /// </summary>
        UInt128 route;
        /// <summary>
        /// Assigning the value it already has does nothing. Any other value rewires the coupled
        /// edges of every route-based item first and then runs Dijkstra only once, so the distances
        /// reflect all of the switches together.
        /// </summary>
        public UInt128 Route
        {
            get { return route; }
            set
            {
                if (route != value)
                {
                    route = value;
                    foreach (IDrawingItem i in items)
                    {
                        // We need for each route-based item to update the graph (add/remove edges to distance=0, etc)
                        if (i is IRouteBasedDrawingItem)
                        {
                            Utils.UpdateGraphEdges(route, i as IRouteBasedDrawingItem);
                        }
                    }
                    // This must come after all the edge updates. Paint reads GNode.Dist values
                    // that this run produces, so skipping it would leave pipes and items coloured
                    // for the previous route.
                    graph.RunDijkstraAlgo();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Indexed in step with MeasuredValues and AltStrings by the position of an item among the
        /// IDrawingItemWithMeasuredVal items in items. The setter compares array references, so
        /// reassigning the same array after editing it in place does not repaint.
        /// </summary>
        bool[] msrmntAvailableFlags = null;
        public bool[] MsrmntAvailableFlags
        {
            get { return msrmntAvailableFlags; }
            set
            {
                if (msrmntAvailableFlags != value)
                {
                    msrmntAvailableFlags = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// The raw values are compared against each item's MsrdValLimLo and MsrdValLimHi and drive
        /// the fill of scales. A converted copy is only used for formatting the text. A null array
        /// skips step 4 of the paint entirely.
        /// </summary>
        double[] measuredValues = null;
        public double[] MeasuredValues
        {
            get { return measuredValues; }
            set
            {
                if (measuredValues != value)
                {
                    measuredValues = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// The text shown for a measured-value item whose MsrdFormat is empty. It must be at least
        /// as long as MeasuredValues, because it is read at the same index.
        /// </summary>
        string[] altStrings = null;
        public string[] AltStrings
        {
            get { return altStrings; }
            set
            {
                if (altStrings != value)
                {
                    altStrings = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// One entry for each IDrawingItemWithSetpoint item, in items order. Each value is
        /// converted through the item's SetpUnit before it is formatted and before it sets the fill
        /// width.
        /// </summary>
        double[] setpoints = null;
        public double[] Setpoints
        {
            get { return setpoints; }
            set
            {
                if (setpoints != value)
                {
                    setpoints = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Used in order by the items that implement IDrawingItemWithCustomBmp. An item whose slot
        /// lies past the end of the array falls back to its own shape image.
        /// </summary>
        DrawingShape[] customBitmaps = null;
        public DrawingShape[] CustomBitmaps
        {
            get { return customBitmaps; }
            set
            {
                if (customBitmaps != value)
                {
                    customBitmaps = value;
                    Redraw();
                }
            }
        }

        // Fonts, Pens and Brushes etc.
        Pen[] pensDry;
        /// <summary>
        /// Each array is indexed by (int)Sz and holds one pen per size. The Backgr sets draw the
        /// bridged middle part of a crossing pipe, and pensHighlighted draws the temporary pipe.
        /// </summary>
        Pen[] pensWater;
        Pen[] pensVacuum;
        Pen[] pensDryBackgr;
        Pen[] pensWaterBackgr;
        Pen[] pensVacuumBackgr;
        Pen[] pensHighlighted;

        /// <summary>
        /// The pipes of each size are kept in separate lists so that FindPipe can use a wider hit
        /// tolerance for thicker pipes.
        /// </summary>
        IList<Pipe> pipesS;
        IList<Pipe> pipesM;
        IList<Pipe> pipesL;
        IList<Pipe> pipesXL;

        /// <summary>
        /// The concatenation of the S, M, L and XL lists, in that order. This order sets the draw
        /// order and decides which pair the intersection scan tests first.
        /// </summary>
        IList<Pipe> allPipes;

        /// <summary>
        /// The getter serialises each pipe back through ToString. The setter always empties the
        /// list, so assigning null leaves no S pipes.
        /// </summary>
        public string[] PipesS
        {
            get
            {
                string[] pss = new string[pipesS.Count];
                for (int i = 0; i < pipesS.Count; i++)
                    pss[i] = pipesS[i].ToString();
                return pss;
            }
            set
            {
                pipesS.Clear();
                if (value != null)
                {
                    foreach (string p in value)
                        pipesS.Add(new Pipe(p, Sz.S, Id2Item));
                }
                // Outside suppression, every setter rebuilds allPipes at once. Pipe edges only
                // reach the graph on the first join that runs with pipes present while
                // graph.Completed is false.
                if (!supressRedraws)
                {
                    JoinPipeListsEtc();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Behaves like PipesS, for size M pipes.
        /// </summary>
        public string[] PipesM
        {
            get
            {
                string[] pss = new string[pipesM.Count];
                for (int i = 0; i < pipesM.Count; i++)
                    pss[i] = pipesM[i].ToString();
                return pss;
            }
            set
            {
                pipesM.Clear();
                if (value != null)
                {
                    foreach (string p in value)
                        pipesM.Add(new Pipe(p, Sz.M, Id2Item));
                }
                if (!supressRedraws)
                {
                    JoinPipeListsEtc();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Behaves like PipesS, for size L pipes.
        /// </summary>
        public string[] PipesL
        {
            get
            {
                string[] pss = new string[pipesL.Count];
                for (int i = 0; i < pipesL.Count; i++)
                    pss[i] = pipesL[i].ToString();
                return pss;
            }
            set
            {
                pipesL.Clear();
                if (value != null)
                {
                    foreach (string p in value)
                        pipesL.Add(new Pipe(p, Sz.L, Id2Item));
                }
                if (!supressRedraws)
                {
                    JoinPipeListsEtc();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Behaves like PipesS, for size XL pipes.
        /// </summary>
        public string[] PipesXL
        {
            get
            {
                string[] pss = new string[pipesXL.Count];
                for (int i = 0; i < pipesXL.Count; i++)
                    pss[i] = pipesXL[i].ToString();
                return pss;
            }
            set
            {
                pipesXL.Clear();
                if (value != null)
                {
                    foreach (string p in value)
                        pipesXL.Add(new Pipe(p, Sz.XL, Id2Item));
                }
                if (!supressRedraws)
                {
                    JoinPipeListsEtc();
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Rebuilds allPipes from the four size lists. In live mode it also wires pipe edges into
        /// the graph and marks crossings. It is called from the SupressRedraws setter and from each
        /// pipe setter.
        /// </summary>
        private void JoinPipeListsEtc()
        {
            // Prepare a pipes list
            allPipes.Clear();
            foreach (Pipe p in pipesS)
                allPipes.Add(p);
            foreach (Pipe p in pipesM)
                allPipes.Add(p);
            foreach (Pipe p in pipesL)
                allPipes.Add(p);
            foreach (Pipe p in pipesXL)
                allPipes.Add(p);

            // Because of the Completed guard, pipe edges and intersections are computed only once
            // per graph. Later pipe assignments update what is drawn but add no edges. Nothing
            // here runs Dijkstra, so new edges affect distances only after the next Route change.
            if (allPipes.Count > 0 && !EditMode && !graph.Completed)
            {
                // Add edges corresponding to pipes
                for (int i = 0; i < allPipes.Count; i++)
                {
                    Pipe p = allPipes[i];
                    // Pipes whose end items are unresolved, or whose node ids fall outside GNodes,
                    // are skipped. The edge weight is the rounded pipe length when GetCoordinates
                    // succeeds and 1 otherwise; for example, a pipe from (0,0) to (30,40) gets
                    // weight 50.
                    if (p.StartItem != null && p.StartItem.GNodes.Count > p.StartNodeId &&
                        p.EndItem != null && p.EndItem.GNodes.Count > p.EndNodeId)
                    {
                        // Estimate distance
                        int dist = p.GetCoordinates() ? (int)System.Math.Round(System.Math.Sqrt((p.x2 - p.x1) * (p.x2 - p.x1) + (p.y2 - p.y1) * (p.y2 - p.y1))) : 1;
                        // Add edge from A to B and from B to A
                        graph.AddEdge(p.StartItem.GNodes[p.StartNodeId], p.EndItem.GNodes[p.EndNodeId], dist, RouteCouple.None);
                        // The graph is directed, so the pipe is added in both directions so that
                        // Dijkstra can traverse it either way.
                        graph.AddEdge(p.EndItem.GNodes[p.EndNodeId], p.StartItem.GNodes[p.StartNodeId], dist, RouteCouple.None);
                    }
                }

                // Find intersecting pipes, so convenient when drawning pipes later on main drawning loop
                for (int i = 0; i < allPipes.Count; ++i)
                {
                    // Each unordered pair is tested only once, because j starts after i.
                    for (int j = i + 1; j < allPipes.Count; ++j)
                    {
                        if (allPipes[i].CalculateIntersectionWith(allPipes[j]))
                        {
                            break;  // NOTE: each pipe can intersect max 1 other pipe
                        }
                    }
                }

                // This flag is what prevents a second join from duplicating every pipe edge.
                graph.Completed = true;
            }
        }


        // For testing
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Paint timing state. The first paint is left out, and the averages printed to the console
        /// use integer division, so durations under 1 ms average to 0.
        /// </summary>
        private bool firstTime = true;
        private long totalMs = 0;
        private long totalTicks = 0;
        private long totalTimes = 0;








        /// <summary>
        /// Both maps are filled by AddItem with Dictionary.Add. A repeated Name or Id throws
        /// ArgumentException after the item has already been appended to items.
        /// </summary>
        public Dictionary<string, IDrawingItem> Name2Item;
        public Dictionary<int, IDrawingItem> Id2Item;

        /// <summary>
        /// Items are painted in insertion order within each paint step, so later items end up on
        /// top. The reverse scan in FindBodyLabelMeasuredValOrSetpoint therefore finds them first.
        /// </summary>
        IList<IDrawingItem> items;

        // Need to know around (in bounding rectangles etc.) where each element is located after (re)drawing, in order to be able to select with mouse

        Graph graph;
        /// <summary>
        /// Filled during each paint in draw order with one entry for each drawn body, measured
        /// value, setpoint and label. Hit tests therefore reflect the last completed paint.
        /// </summary>
        IList<ItemElementRect> ItemElementRectangles;

        Brush brushDry;
        Brush brushWater;
        Brush brushVacuum;
        Brush brushDryBackgr;
        Brush brushWaterBackgr;
        Brush brushVacuumBackgr;
        Brush brushHihglighted;

        /// <summary>
        /// The label, measured-value and setpoint texts each have their own font and brushes,
        /// although all three fonts are the same face and size.
        /// </summary>
        Font labelFont;
        Brush labelBrush;
        Brush labelBackColor;

        Font measuredValueFont;
        Brush measuredValueBrush;
        Brush measuredValueBackColor;
        Brush measuredValueOoRBackColor;
        Brush measuredValueErrorBackColor;

        Font setpointFont;
        Brush setpointBrush;
        Brush setpointBackColor;

        /// <summary>
        /// thinBlackPen outlines the text boxes, and selectedRectPen draws the 3 px red frame one
        /// pixel outside a selected element.
        /// </summary>
        Pen thinBlackPen;
        Pen selectedRectPen;

        /// <summary>
        /// Suppression is switched on first, so setters run during construction cannot invalidate
        /// before the lists and graph exist. Switching it off at the end runs one join over the
        /// still-empty pipe lists and queues the first paint.
        /// </summary>
        public SchematicDrawingCtrl()
        {
            SupressRedraws = true;

            InitializeComponent();

            // No autoscaling keeps item coordinates in raw pixels, which the hit tests rely on.
            // Double buffering avoids flicker, since every paint clears and redraws the whole
            // control.
            this.AutoScaleMode = AutoScaleMode.None;
            this.DoubleBuffered = true;

            items = new List<IDrawingItem>();

            Name2Item = new Dictionary<string, IDrawingItem>();
            Id2Item = new Dictionary<int, IDrawingItem>();

            SelectedItem = null;

            // Assigned to the field directly, so neither the Route setter's edge update nor
            // Dijkstra runs here.
            route = 21930;

            pipesS = new List<Pipe>();
            pipesM = new List<Pipe>();
            pipesL = new List<Pipe>();
            pipesXL = new List<Pipe>();

            allPipes = new List<Pipe>();

            graph = new Graph();

            ItemElementRectangles = new List<ItemElementRect>();

            PrepareFontsPensBrushesEtc();

            // Painting happens only in this handler. Redraw merely invalidates the control so that
            // it runs.
            this.Paint += new PaintEventHandler(SchematicDrawingCtrl_Paint);


            SupressRedraws = false;
        }

        /// <summary>
        /// Registers an item for drawing and lookup, then repaints. Items must be added before the
        /// pipe strings that refer to them, because each Pipe is built with Id2Item at the time it
        /// is assigned.
        /// </summary>
        public void AddItem(IDrawingItem item)
        {
            items.Add(item);
            Name2Item.Add(item.Name, item);
            Id2Item.Add(item.Id, item);

            if (!EditMode)
            {
                // (New in v2.0): If item has graphical feedback adapted, add corresponding graph nodes and edges
                DrawingShape ds = DrawingShape.GetDrawingShape(item);
                // Items whose shape declares no nodes get no graph presence. Their DrawItem state
                // then falls back to the plain image, or to the closed-dry image for an open
                // route-based item.
                if (ds != null && ds.Nodes != null && ds.Nodes.Length > 0)
                {
                    // An item can only have a single set of edges, NOT adding again if already there
                    item.GNodes.Clear();

                    // GNode i corresponds to shape node i. This is what lets a pipe's StartNodeId
                    // and EndNodeId index GNodes directly.
                    for (int i = 0; i < ds.Nodes.Length; i++)
                    {
                        // Add a graph node
                        GNode gnode = new GNode(item, i);
                        item.GNodes.Add(gnode);
                        // The two flags tell the graph whether the node belongs to a Tank or a
                        // Scale shape.
                        graph.AddNode(gnode, ds.Shape == Shape.Tank, ds.Shape == Shape.Scale);
                    }
                    foreach (Edge edge in ds.Edges)
                    {
                        // Add edge involving the graph
                        GEdge gedge = graph.AddEdge(item.GNodes[edge.NodeId1], item.GNodes[edge.NodeId2], edge.DefaultDist, edge.RouteCouple);
                        // Only route-coupled edges are remembered in EdgesToSet. These are the
                        // edges the Route setter revisits through Utils.UpdateGraphEdges.
                        if (item is IRouteBasedDrawingItem && edge.RouteCouple != RouteCouple.None)
                        {
                            (item as IRouteBasedDrawingItem).EdgesToSet.Add(gedge);
                        }
                    }
                }
            }
            // No Dijkstra run happens here, so the new nodes keep their initial distances until
            // Route changes.
            Redraw();
        }

        /// <summary>
        /// Empties items, both lookup maps and the graph. The pipe lists, allPipes, the selection,
        /// the start node and the temporary pipe are left as they are.
        /// </summary>
        public void ClearItems()
        {
            items.Clear();
            Name2Item.Clear();
            Id2Item.Clear();
            graph.Clear();
            Redraw();
        }

        /// <summary>
        /// Returns the internal list itself. Changes made through it show up at the next paint but
        /// bypass the maps and the graph.
        /// </summary>
        public IList<IDrawingItem> GetItems()
        {
            return items;
        }

        IDrawingItem startItem = null;
        int startNodeId = 0;
        /// <summary>
        /// The chosen node's triangle and number are painted red in edit mode. The item is compared
        /// by reference and the node by index.
        /// </summary>
        public void ShowStartNode(IDrawingItem item, int nodeId)
        {
            startItem = item;
            startNodeId = nodeId;
            Redraw();
        }

        public void ClearStartNode()
        {
            startItem = null;
            Redraw();
        }

        /// <summary>
        /// Returns startItem, which is null after ClearStartNode. The last node id is returned even
        /// then.
        /// </summary>
        public IDrawingItem GetStartNode(out int nodeId)
        {
            nodeId = startNodeId;
            return startItem;
        }


        Pipe tempPipe = null;
        /// <summary>
        /// The pipe is painted only in edit mode, with the highlighted pen, after the items.
        /// </summary>
        public void ShowTempPipe(Pipe pipe)
        {
            tempPipe = pipe;
            Redraw();
        }

        public void ClearTempPipe()
        {
            tempPipe = null;
            Redraw();
        }

        public Pipe GetTempPipe()
        {
            return tempPipe;
        }


        // *** PREPARATIONS FOR DRAWING ***

        private void PrepareFontsPensBrushesEtc()
        {
            labelFont = new Font("Arial", 10, FontStyle.Regular);
            labelBrush = Brushes.Black;
            labelBackColor = new SolidBrush(Color.LightYellow);

            measuredValueFont = new Font("Arial", 10, FontStyle.Regular);
            measuredValueBrush = Brushes.Black;
            measuredValueBackColor = new SolidBrush(Color.LightGreen);
            measuredValueOoRBackColor = new SolidBrush(Color.Orange);
            measuredValueErrorBackColor = new SolidBrush(Color.Red);

            setpointFont = new Font("Arial", 10, FontStyle.Regular);
            setpointBrush = Brushes.Black;
            setpointBackColor = new SolidBrush(Color.LightSalmon);

            Brush dBrush = new SolidBrush(Color.Black);

            thinBlackPen = new Pen(dBrush);
            thinBlackPen.Width = 1;
            thinBlackPen.LineJoin = LineJoin.Bevel;

            brushDry = new SolidBrush(Color.FromArgb(0xFF, 0x7F, 0x7F, 0x7F));
            brushWater = new SolidBrush(Color.FromArgb(0xFF, 0x00, 0xA2, 0xE8));
            brushVacuum = new SolidBrush(Color.FromArgb(0xFF, 0x40, 0xFF, 0x40));

            brushDryBackgr = new SolidBrush(Color.FromArgb(0xFF, 0x50, 0x50, 0x50));
            brushWaterBackgr = new SolidBrush(Color.FromArgb(0xFF, 0x00, 0x6C, 0x9A));
            brushVacuumBackgr = new SolidBrush(Color.FromArgb(0xFF, 0x30, 0xC4, 0x30));

            brushHihglighted = new SolidBrush(Color.FromArgb(0xFF, 0xFF, 0x00, 0x00));

            // Each array has five slots indexed by (int)Sz. DrawPipe clamps its index to between 1
            // and 4.
            pensDry = new Pen[5];
            pensWater = new Pen[5];
            pensVacuum = new Pen[5];
            pensDryBackgr = new Pen[5];
            pensWaterBackgr = new Pen[5];
            pensVacuumBackgr = new Pen[5];
            pensHighlighted = new Pen[5];
            // Because ++sz steps through every integer from Sz.S to Sz.XL, each value in between
            // also gets pens. Widths are 10 for M, 14 for L, 20 for XL and 8 for everything else.
            for (Sz sz = Sz.S; sz <= Sz.XL; ++sz)
            {
                pensDry[(int)sz] = new Pen(brushDry);
                pensWater[(int)sz] = new Pen(brushWater);
                pensVacuum[(int)sz] = new Pen(brushVacuum);
                pensDryBackgr[(int)sz] = new Pen(brushDryBackgr);
                pensWaterBackgr[(int)sz] = new Pen(brushWaterBackgr);
                pensVacuumBackgr[(int)sz] = new Pen(brushVacuumBackgr);
                pensHighlighted[(int)sz] = new Pen(brushHihglighted);

                // Width per size
                float width = sz == Sz.M ? 10f : sz == Sz.L ? 14f : sz == Sz.XL ? 20f : 8f;

                pensDry[(int)sz].Width = width;
                pensDry[(int)sz].LineJoin = LineJoin.Bevel;
                pensWater[(int)sz].Width = width;
                pensWater[(int)sz].LineJoin = LineJoin.Bevel;
                pensVacuum[(int)sz].Width = width;
                pensVacuum[(int)sz].LineJoin = LineJoin.Bevel;

                pensDryBackgr[(int)sz].Width = width;
                pensDryBackgr[(int)sz].LineJoin = LineJoin.Bevel;
                pensWaterBackgr[(int)sz].Width = width;
                pensWaterBackgr[(int)sz].LineJoin = LineJoin.Bevel;
                pensVacuumBackgr[(int)sz].Width = width;
                pensVacuumBackgr[(int)sz].LineJoin = LineJoin.Bevel;

                pensHighlighted[(int)sz].Width = width;
                pensHighlighted[(int)sz].LineJoin = LineJoin.Bevel;
            }

            Brush rBrush = new SolidBrush(Color.Red);
            selectedRectPen = new Pen(rBrush);
            selectedRectPen.Width = 3;
            selectedRectPen.LineJoin = LineJoin.Bevel;
        }


        // DRAW STUFFS

        public void Redraw()
        {
            // Invalidate only queues a paint. Several Redraw calls before the next paint therefore
            // produce a single Paint event.
            if (!supressRedraws)
                this.Invalidate();
        }

        /// <summary>
        /// Paints in fixed layers: junctions, pipes, the remaining items, the edit-mode overlay,
        /// measured values, setpoints, and then labels, so that text stays on top. The hit
        /// rectangles are recorded in the same order.
        /// </summary>
        private void SchematicDrawingCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // TMP: Let it be profiler for a while
            stopwatch.Reset();
            stopwatch.Start();

            // 240, 240, 240
            e.Graphics.Clear(Color.FromArgb(240, 240, 240));

            // Cleared before the null check, so no stale rectangles survive a paint that draws
            // nothing.
            ItemElementRectangles.Clear();

            if (items == null)
                return;

            // 1. the junctions first (outside drawing needs it)
            foreach (IDrawingItem item in items)
            {
                DrawingShape ds = DrawingShape.GetDrawingShape(item);
                // Junctions are drawn before pipes. Hidden junctions are still shown in edit mode.
                if (ds != null && ds.Shape == Shape.Junction && ds.HasImg && (!Utils.IsHidden(item) || EditMode))
                {
                    Rectangle rc = DrawItem(e, item, ds);
                    ItemElementRectangles.Add(new ItemElementRect(item, Element.Body, rc));
                }
            }

            // 2. pipes next
            if (EditMode)
            {
                // In edit mode, items may have moved since the last paint. Invalidating the
                // coordinates makes DrawPipe recompute them, and int.MaxValue paints every pipe
                // dry.
                for (int i = 0; i < allPipes.Count; i++)
                {
                    Pipe pipe = allPipes[i];
                    pipe.CoordinatesAreValid = false;
                    DrawPipe(e, pipe, int.MaxValue);
                }
            }
            else
            {
                for (int i = 0; i < allPipes.Count; i++)
                {
                    Pipe pipe = allPipes[i];
                    // A pipe takes the distance of its start node; a pipe whose start node id is
                    // outside the item's node list is painted as dry.
                    DrawPipe(e, pipe, pipe.StartItem != null && pipe.StartItem.GNodes.Count > pipe.StartNodeId ? pipe.StartItem.GNodes[pipe.StartNodeId].Dist : int.MaxValue);
                }
            }

            // 3. then the rest
            int customBitmapIdx = 0;
            foreach (IDrawingItem item in items)
            {
                DrawingShape ds = DrawingShape.GetDrawingShape(item);
                if (ds != null && ds.Shape != Shape.Junction && ( !Utils.IsHidden(item) || 
                                                                    (EditMode && item == selectedItem) ))
                {
                    // A custom bitmap replaces the shape image. For example, with items A
                    // (custom), B and C (custom) and a customBitmaps array of length 1, A uses
                    // slot 0 and C falls back to its shape image.
                    if (item is IDrawingItemWithCustomBmp && customBitmaps != null && customBitmaps.Length > customBitmapIdx)
                    {
                        Rectangle rc = DrawItem(e, item, customBitmaps[customBitmapIdx]);
                        ItemElementRectangles.Add(new ItemElementRect(item, Element.Body, rc));
                    }
                    else if (ds.HasImg)
                    {
                        Rectangle rc = DrawItem(e, item, ds);
                        ItemElementRectangles.Add(new ItemElementRect(item, Element.Body, rc));
                    }
                }
                // Advanced for every custom-bitmap item, including hidden ones, so later items
                // stay aligned with their slots in customBitmaps.
                if (item is IDrawingItemWithCustomBmp)
                    ++customBitmapIdx;
            }

            // EditMode stuffs:
            if (EditMode)
            {
                // Temporary pipe being drawn
                if (tempPipe != null)
                {
                    // The distance argument does not matter here, because highlighted selects
                    // pensHighlighted before any distance test.
                    DrawPipe(e, tempPipe, distance: 0, highlighted: true);
                }

                // Drawing item nodes
                foreach (IDrawingItem item in items)
                {
                    DrawingShape ds;
                    // Hidden items get no node markers and, through FindNode, cannot be picked by
                    // their nodes either.
                    if (item != null && !Utils.IsHidden(item) && (ds = DrawingShape.GetDrawingShape(item)) != null)
                    {
                        for (int i = 0; i < ds.Nodes.Length; i++)
                        {
                            bool highlighted = (item == startItem && i == startNodeId);

                            Node nd = ds.GetRotatedFlippedNode(item, i);
                            Point vect = Utils.GetVect(nd.Orient);
                            Point normalVect = Utils.GetNormalVect(nd.Orient);
                            // Each triangle has its tip 1 px out from the node along vect and its
                            // base 7 px out, spanning 4 px to either side along normalVect. The
                            // node number is written 14 px out. If vect is (1,0) and normalVect is
                            // (0,1), the base corners sit at (+7,+4) and (+7,-4) from the node.
                            Point[] triangle = new Point[] {
                            new Point(item.X + Const.GridSize * nd.X + vect.X, item.Y + Const.GridSize * nd.Y + vect.Y),
                            new Point(item.X + Const.GridSize * nd.X + 7 * vect.X + 4 * normalVect.X, item.Y + Const.GridSize * nd.Y + 7 * vect.Y + 4 * normalVect.Y),
                            new Point(item.X + Const.GridSize * nd.X + 7 * vect.X - 4 * normalVect.X, item.Y + Const.GridSize * nd.Y + 7 * vect.Y - 4 * normalVect.Y)
                        };
                            e.Graphics.DrawPolygon(highlighted ? Pens.Red : Pens.LawnGreen, triangle);
                            e.Graphics.FillPolygon(highlighted ? Brushes.Red : Brushes.LawnGreen, triangle);
                            e.Graphics.DrawString(i.ToString(), labelFont, highlighted ? Brushes.Red : Brushes.LawnGreen,
                                item.X + Const.GridSize * nd.X + 14 * vect.X - 5, item.Y + Const.GridSize * nd.Y + 14 * vect.Y - 7);
                        }
                    }
                }
            }

            // 4. then the measured values
            if (measuredValues != null)
            {
                // idx counts only measured-value items. MsrmntAvailableFlags and AltStrings must
                // be at least as long as MeasuredValues, because they are read at the same index.
                int idx = 0;
                foreach (IDrawingItem item in items)
                {
                    if (idx >= measuredValues.Length)
                        break;

                    if (item is IDrawingItemWithMeasuredVal)
                    {
                        IDrawingItemWithMeasuredVal itemWithMV = item as IDrawingItemWithMeasuredVal;
                        bool msrmntAvailable = msrmntAvailableFlags[idx];
                        // The converted value feeds only the formatted text. The limit checks and
                        // the scale fill use the raw measuredValues entry.
                        double measuredSiValue = Common.Units.ConvertTo(itemWithMV.MsrdUnit, measuredValues[idx]);
                        string altString = altStrings[idx];
                        if ((msrmntAvailable || EditMode) &&  !Utils.IsHidden(item))
                        {
                            // With an empty format, the alternative string is shown. An empty
                            // result draws nothing and records no rectangle, so the value cannot
                            // be hit.
                            string valStr = string.IsNullOrEmpty(itemWithMV.MsrdFormat) ? altString : string.Format(itemWithMV.MsrdFormat, measuredSiValue);
                            if (!string.IsNullOrEmpty(valStr))
                            {
                                DrawingShape ds = DrawingShape.GetDrawingShape(item);


                                if (ds.Shape == Shape.Scale)
                                {
                                    // How much to fill
                                    Rectangle rc = ds.GetRotatedFlippedImageRectangle(item);
                                    // The scale fills from the bottom, 2 px inside each edge, in
                                    // proportion to the value clamped to the range from 0 to
                                    // MsrdValLimHi. For example, rc.Height 52, MsrdValLimHi 100
                                    // and a value of 30 give a fill height of 50 × 30 / 100 = 15.
                                    int height = (int)Math.Round(((rc.Height - 2) * Math.Max(0, Math.Min(measuredValues[idx], itemWithMV.MsrdValLimHi)) / itemWithMV.MsrdValLimHi));
                                    e.Graphics.FillRectangle(brushWater, rc.X + 2, rc.Y + rc.Height - 2 - height, rc.Width - 4, height);
                                }

                                // Measuring circle on scale or measured value box
                                SizeF valSz = e.Graphics.MeasureString(valStr, measuredValueFont);
                                Rectangle rect = new Rectangle(itemWithMV.X + itemWithMV.MsrdX, itemWithMV.Y + itemWithMV.MsrdY,
                                                               (int)Math.Round(valSz.Width) + 4, (int)Math.Round(valSz.Height) + 2);
                                ItemElementRectangles.Add(new ItemElementRect(item, Element.MeasuredVal, rect));
                                // Both limits are inclusive. A value equal to MsrdValLimLo or
                                // MsrdValLimHi still gets the normal background.
                                if (measuredValues[idx] >= itemWithMV.MsrdValLimLo && measuredValues[idx] <= itemWithMV.MsrdValLimHi)
                                {
                                    e.Graphics.FillRectangle(measuredValueBackColor, rect);
                                }
                                else
                                {
                                    e.Graphics.FillRectangle(measuredValueOoRBackColor, rect);
                                }
                                e.Graphics.DrawRectangle(thinBlackPen, rect);
                                e.Graphics.DrawString(valStr, measuredValueFont, measuredValueBrush, rect.X + 2, rect.Y + 2);
                                if (EditMode && item == selectedItem && selectedElement == Element.MeasuredVal)
                                {
                                    e.Graphics.DrawRectangle(selectedRectPen, rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);
                                }
                            }
                        }
                        // idx advances even for hidden or unavailable items, which keeps every
                        // later item aligned with its array slot.
                        ++idx;
                    }
                }
            }

            // 5. then the setpoints
            if (setpoints != null)
            {
                int idx = 0;
                foreach (IDrawingItem item in items)
                {
                    if (idx >= setpoints.Length)
                        break;

                    if (item is IDrawingItemWithSetpoint)
                    {
                        IDrawingItemWithSetpoint itemWithSP = item as IDrawingItemWithSetpoint;
                        // The post-increment consumes the slot before the hidden check, so hidden
                        // setpoint items still keep the later ones aligned.
                        double setptSiValue = Common.Units.ConvertTo(itemWithSP.SetpUnit, setpoints[idx++]);
                        if (!Utils.IsHidden(item))
                        {
                            string setpStr = string.IsNullOrEmpty(itemWithSP.SetpFormat) ? setptSiValue.ToString() : string.Format(itemWithSP.SetpFormat, setptSiValue);
                            // For percent setpoints that have a format, the box is sized for the
                            // text of 100. Its width then stays fixed while the value changes.
                            SizeF setptSzF = itemWithSP.SetpUnit == Common.Unit.Percent && !string.IsNullOrEmpty(itemWithSP.SetpFormat) ?
                                                  e.Graphics.MeasureString(String.Format(itemWithSP.SetpFormat, 100.0), setpointFont) :
                                                  e.Graphics.MeasureString(setpStr, setpointFont);
                            Rectangle setptRect = new Rectangle(itemWithSP.X + itemWithSP.SetpX, itemWithSP.Y + itemWithSP.SetpY,
                                                                (int)Math.Round(setptSzF.Width) + 4, (int)Math.Round(setptSzF.Height) + 2);
                            ItemElementRectangles.Add(new ItemElementRect(item, Element.Setpoint, setptRect));
                            // The fill shows the value as a share of 0 to 100, clamped to that
                            // range. For example, a 60 px box and a value of 25 give a 15 px fill.
                            int setptOpenness = (int)Math.Round(setptRect.Width * Math.Max(0, Math.Min(setptSiValue, 100)) / 100);
                            e.Graphics.FillRectangle(setpointBackColor, setptRect.X, setptRect.Y, setptOpenness, setptRect.Height);
                            e.Graphics.DrawRectangle(thinBlackPen, setptRect);
                            e.Graphics.DrawString(setpStr, setpointFont, setpointBrush, setptRect.X + 2, setptRect.Y + 2);
                            if (EditMode && item == selectedItem && selectedElement == Element.Setpoint)
                            {
                                e.Graphics.DrawRectangle(selectedRectPen, setptRect.X - 1, setptRect.Y - 1, setptRect.Width + 2, setptRect.Height + 2);
                            }
                        }
                    }
                }
            }

            // 6. finally the texts, or we may end up with texts obscured behind items
            foreach (IDrawingItem item in items)
            {
                // Item name:
                // As to Various.Drawing.Edges(junctions): Edges levels (color indication) handled involving junctions images
                if ((Utils.IsHidden(item) == false || (EditMode && item == selectedItem)) && 
                    (!item.ClassName.StartsWith("Various.Drawing.") || EditMode) &&
                    !item.ClassName.Equals("Various.Drawing.Edges"))
                {
                    // Reached only for a visible item, or for the selected item in edit mode.
                    // Names of Various.Drawing. classes appear only in edit mode, and
                    // Various.Drawing.Edges never shows a name.
                    string name = item.Name;
                    SizeF namSzF = e.Graphics.MeasureString(name, labelFont);

                    Rectangle nameRect = new Rectangle(item.X + item.LblX, item.Y + item.LblY,
                                                       (int)Math.Round(namSzF.Width) + 4, (int)Math.Round(namSzF.Height) + 2);
                    ItemElementRectangles.Add(new ItemElementRect(item, Element.Label, nameRect));
                    e.Graphics.FillRectangle(labelBackColor, nameRect);
                    e.Graphics.DrawRectangle(thinBlackPen, nameRect);
                    e.Graphics.DrawString(name, labelFont, labelBrush, nameRect.X + 2, nameRect.Y + 2);
                    if (EditMode && item == selectedItem && selectedElement == Element.Label)
                    {
                        e.Graphics.DrawRectangle(selectedRectPen, nameRect.X - 1, nameRect.Y - 1, nameRect.Width + 2, nameRect.Height + 2);
                    }
                }
            }

            // TMP: Let it be profiler for a while
            stopwatch.Stop();

            // The first paint is excluded from the timing average.
            if (firstTime)
            {
                firstTime = false;
            }
            else
            {
                // Once totalTimes reaches long.MaxValue, accumulation and printing stop.
                if (totalTimes < long.MaxValue)
                {
                    totalMs += stopwatch.ElapsedMilliseconds;
                    totalTicks += stopwatch.ElapsedTicks;
                    totalTimes++;

                    Console.WriteLine("Average Paint duration is {0} ms = {1} ticks", totalMs / totalTimes, totalTicks / totalTimes);
                }
            }
        }


        /// <summary>
        /// The distance picks the medium: int.MaxValue means dry, values below Const.Vacuum mean
        /// water, and anything else means vacuum. A pipe marked with an intersection is drawn with
        /// a bridge unless both sides of the crossing are short.
        /// </summary>
        private void DrawPipe(System.Windows.Forms.PaintEventArgs e, Pipe p, int distance, bool highlighted = false)
        {
            // Always calculate since item dimensions, Pipe itself etc could have changed
            if (!p.CoordinatesAreValid)
                p.GetCoordinates();

            // The size is clamped to between 1 and 4, so the pen arrays are indexed only in slots
            // that were filled.
            int sz = Math.Max(1, Math.Min(4, (int)p.Sz));

            Pen pen = (distance == int.MaxValue) ? pensDry[sz] : (distance < Const.Vacuum) ? pensWater[sz] : pensVacuum[sz];

            if (highlighted)
            {
                e.Graphics.DrawLine(pensHighlighted[sz], p.x1, p.y1, p.x2, p.y2);
            }
            else if (p.HasIntersection == false)
            {
                e.Graphics.DrawLine(pen, p.x1, p.y1, p.x2, p.y2);
            }
            else  // Draw a pipe with intersection
            {
                Pen penIntersection = (distance == int.MaxValue) ? pensDryBackgr[sz] : (distance < Const.Vacuum) ? pensWaterBackgr[sz] : pensVacuumBackgr[sz];

                float L = (float)Math.Sqrt(Convert.ToSingle((p.x2 - p.x1) * (p.x2 - p.x1) + (p.y2 - p.y1) * (p.y2 - p.y1)));
                float AP = 1.0f - p.P;
                // If both parts on either side of the crossing are shorter than 20 px, no bridge
                // fits. The whole pipe is then drawn with the background pen. For example, L = 30
                // and P = 0.5 gives 15 px on each side.
                if (p.P * L < 20 && AP * L < 20)
                {
                    e.Graphics.DrawLine(penIntersection, p.x1, p.y1, p.x2, p.y2);
                }
                else
                {
                    // stepX/Y make a 17 px step along the pipe; the bridge spans 34 px centred on the
                    // crossing, which sits at fraction P from the start.
                    float stepX = 17 * (p.x2 - p.x1) / L;
                    float stepY = 17 * (p.y2 - p.y1) / L;

                    float Midx = p.x1 * AP + p.x2 * p.P;
                    float Midy = p.y1 * AP + p.y2 * p.P;

                    int px1 = Convert.ToInt32(Math.Round(Midx - stepX)), py1 = Convert.ToInt32(Math.Round(Midy - stepY));
                    // For a pipe from (0,0) to (100,0) with P = 0.4, the step is (17,0) and the
                    // crossing is at (40,0). That gives px1 = 23, px2 = 57 and a middle point
                    // (40,11), because 2/3 of 17 rounds to 11. The bridge bends 11 px sideways.
                    int pxm = Convert.ToInt32(Math.Round(Midx - 2.0 / 3 * stepY)), pym = Convert.ToInt32(Math.Round(Midy + 2.0 / 3 * stepX));
                    int px2 = Convert.ToInt32(Math.Round(Midx + stepX)), py2 = Convert.ToInt32(Math.Round(Midy + stepY));

                    // Junction images in the pipe's size, centred on both bridge ends, cover the
                    // joins between the bridge and the straight parts.
                    DrawingShape ds = DrawingShape.GetDrawingShape(Shape.Junction, p.Sz);
                    Image img = (distance == int.MaxValue) ? ds.ImgRightClosedDry : (distance < Const.Vacuum) ? ds.ImgRight : ds.ImgRightVacuum;
                    e.Graphics.DrawImage(img, px1 - ds.Wid / 2, py1 - ds.Hgh / 2);
                    e.Graphics.DrawImage(img, px2 - ds.Wid / 2, py2 - ds.Hgh / 2);

                    e.Graphics.DrawLine(penIntersection, px1, py1, pxm, pym);
                    e.Graphics.DrawLine(penIntersection, pxm, pym, px2, py2);

                    // The straight parts run from each pipe end to the nearer bridge end, in the
                    // medium pen.
                    e.Graphics.DrawLine(pen, p.x1, p.y1, px1, py1);
                    e.Graphics.DrawLine(pen, px2, py2, p.x2, p.y2);
                }
            }
        }

        // Takes a note of the element's rect
        private Rectangle DrawItem(System.Windows.Forms.PaintEventArgs e, IDrawingItem item, DrawingShape dsh)
        {
            // Only route-based items can be closed. For BitNr 3 the mask is 8, so a route value
            // with bit 3 set makes the item closed, or open if Inverted is true.
            bool closed = false;
            if (item is IRouteBasedDrawingItem)
            {
                UInt128 bitMask = ((UInt128)1) << (item as IRouteBasedDrawingItem).BitNr;
                closed = ((item as IRouteBasedDrawingItem).Inverted) ? ((route & bitMask) == 0) : ((route & bitMask) != 0);
            }

            Rectangle rect = dsh.GetRotatedFlippedImageRectangle(item);

            // The branches are tested in order and the first match wins. The five cases are: open
            // and wet with a ClosedWet image; closed and dry with an OpenDry image; open, or a dry
            // node 0, with a ClosedDry image; node 0 in the vacuum range; and finally the plain
            // image. All of the state comes from node 0's distance.
            if (item is IRouteBasedDrawingItem && !closed && 
                item.GNodes.Count > 0 && item.GNodes[0].Dist < Const.Vacuum && dsh.HasClosedWet)
            {
                if (item.Flip)
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightFlippedClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpFlippedClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftFlippedClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownFlippedClosedWet, rect.X, rect.Y);
                            break;
                    }
                else
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftClosedWet, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownClosedWet, rect.X, rect.Y);
                            break;
                    }
            }
            else if (item is IRouteBasedDrawingItem && closed && 
                item.GNodes.Count > 0 && item.GNodes[0].Dist == int.MaxValue && dsh.HasOpenDry)
            {
                if (item.Flip)
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightFlippedOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpFlippedOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftFlippedOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownFlippedOpenDry, rect.X, rect.Y);
                            break;
                    }
                else
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftOpenDry, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownOpenDry, rect.X, rect.Y);
                            break;
                    }
            }
            else if (((item is IRouteBasedDrawingItem && !closed) || 
                      (item.GNodes.Count > 0 && item.GNodes[0].Dist == int.MaxValue)) && dsh.HasClosedDry)
            {
                if (item.Flip)
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightFlippedClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpFlippedClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftFlippedClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownFlippedClosedDry, rect.X, rect.Y);
                            break;
                    }
                else
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftClosedDry, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownClosedDry, rect.X, rect.Y);
                            break;
                    }
            }
            else if (item.GNodes.Count > 0 && Const.Vacuum <= item.GNodes[0].Dist && item.GNodes[0].Dist < int.MaxValue && dsh.HasVacuum)
            {
                if (item.Flip)
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightFlippedVacuum, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpFlippedVacuum, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftFlippedVacuum, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownFlippedVacuum, rect.X, rect.Y);
                            break;
                    }
                else
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightVacuum, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpVacuum, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftVacuum, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownVacuum, rect.X, rect.Y);
                            break;
                    }
            }
            else if (dsh.HasImg)
            {
                if (item.Flip)
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRightFlipped, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUpFlipped, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeftFlipped, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDownFlipped, rect.X, rect.Y);
                            break;
                    }
                else
                    switch (item.Orient)
                    {
                        case Orient.R:
                            e.Graphics.DrawImage(dsh.ImgRight, rect.X, rect.Y);
                            break;
                        case Orient.Up:
                            e.Graphics.DrawImage(dsh.ImgUp, rect.X, rect.Y);
                            break;
                        case Orient.L:
                            e.Graphics.DrawImage(dsh.ImgLeft, rect.X, rect.Y);
                            break;
                        case Orient.Dn:
                            e.Graphics.DrawImage(dsh.ImgDown, rect.X, rect.Y);
                            break;
                    }
            }
            // The frame is drawn even when no image was painted, for example when Orient matches
            // none of the four cases.
            if (EditMode && item == selectedItem && selectedElement == Element.Body)
            {
                e.Graphics.DrawRectangle(selectedRectPen, rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2);
            }
            // The rectangle is returned whether or not an image was drawn, so the caller records a
            // hit area either way.
            return rect;
        }


        /// <summary>
        /// elements is a flag mask of the kinds to look for. The kinds are tried in priority order:
        /// setpoint, measured value, label, body, node within 5 px, then pipe. The out parameters
        /// are assigned on every path, with null or 0 for the kinds that were not found.
        /// </summary>
        public Element FindElement(int x, int y, Element elements, out IDrawingItem item, out Pipe pipe, out int nodeId)
        {
            foreach (Element el in new Element[] { Element.Setpoint, Element.MeasuredVal, Element.Label, Element.Body })
            {
                // The assignment inside the condition leaves item null when nothing matches, and
                // the loop then moves on to the next kind.
                if ((elements & el) != 0 && (item = FindBodyLabelMeasuredValOrSetpoint(x, y, el)) != null)
                {
                    pipe = null;
                    nodeId = 0;
                    return el;
                }
            }
            if ((elements & Element.Node) != 0 && FindNode(x, y, tolerance: 5, out item, out nodeId))
            {
                pipe = null;
                return Element.Node;
            }
            else if ((elements & Element.Pipe) != 0 && (pipe = FindPipe(x, y, tolerance: 2)) != null)
            {
                item = null;
                nodeId = 0;
                return Element.Pipe;
            }
            else
            {
                item = null;
                pipe = null;
                nodeId = 0;
                return Element.None;
            }
        }



        // Used for FindElement result - OR if there are overlapping elements "topmost" element according to logical layering.
        private IDrawingItem FindBodyLabelMeasuredValOrSetpoint(int x, int y, Element elementSpec)
        {
            // The scan runs backwards, so the element painted last, which is topmost, wins among
            // overlapping rectangles.
            for (int i = ItemElementRectangles.Count - 1; i >= 0; --i)
            {
                ItemElementRect eRect = ItemElementRectangles[i];
                if (eRect.Element == elementSpec && eRect.Rect.Contains(x, y))
                {
                    return eRect.Item;
                }
            }
            return null;
        }

        /// <summary>
        /// The tolerance is a square box rather than a circle. For a node at (100,60), the point
        /// (104,57) gives dx 4 and dy 3, both within 5, so it hits. The first item in items order
        /// wins, not the topmost one.
        /// </summary>
        private bool FindNode(int x, int y, int tolerance, out IDrawingItem foundItem, out int nid)
        {
            foreach (IDrawingItem item in items)
            {
                if (Utils.IsHidden(item))
                    continue;

                DrawingShape ds = DrawingShape.GetDrawingShape(item);

                if (ds != null)
                {

                    for (int i = 0; i < ds.Nodes.Length; i++)
                    {
                        Node nd = ds.GetRotatedFlippedNode(item, i);
                        // The node position is item.X/Y plus the rotated and flipped node's grid
                        // offset times Const.GridSize, the same formula the edit-mode triangles
                        // use.
                        int dx = Math.Abs(item.X + Const.GridSize * nd.X - x);
                        int dy = Math.Abs(item.Y + Const.GridSize * nd.Y - y);

                        if (dx <= tolerance && dy <= tolerance)
                        {
                            nid = i;
                            foundItem = item;
                            return true;
                        }
                    }
                }
            }
            nid = 0;
            foundItem = null;
            return false;
        }

        private Pipe FindPipe(int x, int y, int tolerance)
        {
            // The allowance grows with pipe width. With a tolerance of 2, the squared limits are
            // 36, 49, 81 and 144, so a point strictly closer than 6, 7, 9 or 12 px hits an S, M, L
            // or XL pipe. Smaller sizes are searched first, and tempPipe is never searched.
            float tol2 = (tolerance + 4) * (tolerance + 4);
            if (pipesS != null)
            {
                foreach (Pipe p in pipesS)
                    if (SquaredDistanceFromLine(x, y, p) < tol2)
                        return p;
            }
            tol2 = (tolerance + 5) * (tolerance + 5);
            if (pipesM != null)
            {
                foreach (Pipe p in pipesM)
                    if (SquaredDistanceFromLine(x, y, p) < tol2)
                        return p;
            }
            tol2 = (tolerance + 7) * (tolerance + 7);
            if (pipesL != null)
            {
                foreach (Pipe p in pipesL)
                    if (SquaredDistanceFromLine(x, y, p) < tol2)
                        return p;
            }
            tol2 = (tolerance + 10) * (tolerance + 10);
            if (pipesXL != null)
            {
                foreach (Pipe p in pipesXL)
                    if (SquaredDistanceFromLine(x, y, p) < tol2)
                        return p;
            }
            return null;
        }


        /// <summary>
        /// Returns the squared distance from the point to the pipe segment, with the projection
        /// clamped to the endpoints. Pipes without valid coordinates, or with zero length, return
        /// float.MaxValue and can never be hit.
        /// </summary>
        private float SquaredDistanceFromLine(int x, int y, Pipe pipe)
        {
            if (!pipe.GetCoordinates() || (pipe.x1 == pipe.x2 && pipe.y1 == pipe.y2))
                return float.MaxValue;

            Vector2 a = new Vector2(Convert.ToSingle(x), Convert.ToSingle(y));
            Vector2 b = new Vector2(Convert.ToSingle(pipe.x1), Convert.ToSingle(pipe.y1));
            Vector2 c = new Vector2(Convert.ToSingle(pipe.x2), Convert.ToSingle(pipe.y2));

            Vector2 ba = a - b;
            Vector2 cb = c - b;

            // For a pipe from (0,0) to (10,0), the point (5,3) gives d = 50/100 = 0.5. The point
            // (-3,4) gives d = -0.3, so the distance to the start is used and the result is 25.
            float d = Vector2.Dot(ba, cb) / Vector2.Dot(cb, cb);   // distance along cb until perpendicular point

            if (d < 0.0f)  // off the b side
            {
                return (a - b).LengthSquared();    // distance to b
            }
            else if (d > 1.0f)  // off the c side
            {
                return (a - c).LengthSquared();    // distance to c
            }

            // OK, perpendicular point on the line:(Looked it up: Dot(ba,cb)/Dot(cb,cb) is linear interpolation, here of course formed with vectors)
            Vector2 p = (d * cb) + b;
            // For the point (5,3) on that pipe, p is (5,0) and the result is 9, which is under the
            // limit of 36 for an S pipe.
            return (a - p).LengthSquared();
        }
    }
}
