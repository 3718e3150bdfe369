/*
 * Checks the schematic control and its routing graph. Items are bare test doubles of the drawing
 * interfaces, pipes join item nodes, and a route bit pattern decides which valve edges are open. A
 * Dijkstra run then gives each node its distance from the source. The first test renders the
 * control to a bitmap and checks which custom bitmap each item is drawn with.
 */
using System.Collections.Generic;
using System.Drawing;
using Dirichlet.Numerics;
using SchematicDrawing;
using Xunit;

namespace Tests
{
    public class SchematicDrawingTests
    {
        /// <summary>
        /// Plain settable properties, so the control and Utils can fill GNodes and EdgesToSet,
        /// which both start as empty lists.
        /// </summary>
        class Item : IRouteBasedDrawingItem
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string ClassName { get { return "Item"; } }
            public Shape Shape { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public Sz Sz { get; set; }
            public Orient Orient { get; set; }
            public bool Flip { get; set; }
            public int LblX { get; set; }
            public int LblY { get; set; }
            public Orient LblOrient { get; set; }
            public IList<GNode> GNodes { get; set; } = new List<GNode>();
            public int BitNr { get; set; }
            public bool Inverted { get; set; }
            public IList<GEdge> EdgesToSet { get; set; } = new List<GEdge>();
        }

        /// <summary>
        /// Its own sample bitmap is gray, unlike the red and blue ones set on the control, so a
        /// drawn pixel tells which bitmap was used.
        /// </summary>
        class CustomBmpItem : Item, IDrawingItemWithCustomBmp
        {
            public DrawingShape GetSampleBitmap() { return Filled(Color.Gray); }
        }

        /// <summary>
        /// A 20 × 20 bitmap of one colour wrapped as a small tank shape, so that a single pixel
        /// identifies it.
        /// </summary>
        static DrawingShape Filled(Color color)
        {
            var bmp = new Bitmap(20, 20);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return new DrawingShape(Shape.Tank, Sz.S, 2, 2, bmp: bmp);
        }

        [Fact]
        public void AnItemAfterAHiddenOneIsDrawnWithItsOwnCustomBitmap()
        {
            var ctrl = new SchematicDrawingCtrl { Size = new Size(200, 200) };
            ctrl.AddItem(new CustomBmpItem { Id = 1, Name = "T1", Shape = Shape.Tank, Sz = Sz.S });    // hidden: at 0, 0
            ctrl.AddItem(new CustomBmpItem { Id = 2, Name = "T2", Shape = Shape.Tank, Sz = Sz.S, X = 100, Y = 100, LblX = 30 });
            // Red is first and blue second. The pixel at the second item's position must be blue,
            // so the hidden first item must not shift the second item onto the red bitmap.
            ctrl.CustomBitmaps = new[] { Filled(Color.Red), Filled(Color.Blue) };

            var picture = new Bitmap(200, 200);
            // DrawToBitmap renders the control even though it is never shown.
            ctrl.DrawToBitmap(picture, new Rectangle(0, 0, 200, 200));
            Assert.Equal(Color.Blue.ToArgb(), picture.GetPixel(100, 100).ToArgb());
        }

        [Fact]
        public void WaterReachesTheMeterOnlyWhenTheRouteOpensTheValve()
        {
            var ctrl = new SchematicDrawingCtrl();
            var tank = new Item { Id = 1, Name = "Tank", Shape = Shape.Tank, Sz = Sz.S, X = 10, Y = 10 };
            var valve = new Item { Id = 2, Name = "V1", Shape = Shape.Valve, Sz = Sz.S, X = 200, Y = 60, BitNr = 5 };
            var meter = new Item { Id = 3, Name = "FM", Shape = Shape.FlowM, Sz = Sz.S, X = 300, Y = 60 };
            ctrl.AddItem(tank);
            ctrl.AddItem(valve);
            ctrl.AddItem(meter);
            ctrl.PipesS = new[] { "1~0~2~0", "2~1~3~0" };

            // Bit 5 matches the valve's BitNr, and the meter's nodes become reachable at 290 and
            // 310; setting Route is enough, with no separate Dijkstra call.
            ctrl.Route = (UInt128)1 << 5;
            Assert.Equal(290, meter.GNodes[0].Dist);
            Assert.Equal(310, meter.GNodes[1].Dist);

            ctrl.Route = 0;
            Assert.Equal(int.MaxValue, meter.GNodes[0].Dist);
            // With route 0 the meter is unreachable while the valve's first node keeps 190, so
            // only the valve's own edge was cut.
            Assert.Equal(190, valve.GNodes[0].Dist);
        }

        [Fact]
        public void AnInvertedValveOpensWhenItsBitIsClear()
        {
            var graph = new Graph();
            var valve = new Item { Name = "V", BitNr = 3, Inverted = true };
            var inlet = new GNode(valve, 0);
            var outlet = new GNode(valve, 1);
            // The true argument marks the inlet as the node distances start from; the outlet then
            // ends up at exactly the edge's 20.
            graph.AddNode(inlet, true);
            graph.AddNode(outlet);
            // The edge is coupled OpenWhen1, but Inverted on the valve reverses it: with bit 3 set
            // the edge is closed, and with it clear the edge is open.
            valve.EdgesToSet.Add(graph.AddEdge(inlet, outlet, 20, RouteCouple.OpenWhen1));

            Utils.UpdateGraphEdges((UInt128)1 << 3, valve);
            // The distances are read right after, so Dijkstra is rerun after each edge update.
            graph.RunDijkstraAlgo();
            Assert.Equal(int.MaxValue, outlet.Dist);

            Utils.UpdateGraphEdges(0, valve);
            graph.RunDijkstraAlgo();
            Assert.Equal(20, outlet.Dist);
        }
    }
}
