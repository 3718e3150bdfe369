/*
 * Writes graph points to raw binary files, one file per graph, in a folder built from batch
 * number, test name and repetition, with the file named by the caption. StartGraph opens the file
 * and returns an id from a counter that every instance shares. UpdateGraph appends x,y float pairs
 * through the writer stored under that id. StopGraph appends ymin and ymax, closes the file and
 * drops the id. Failures are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Sequences
{
	public class Plotter : IPlotter
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Plotter));

		/// <summary>
		/// This map is static, so every Plotter instance uses it; an id stays in it from StartGraph
		/// until StopGraph.
		/// </summary>
		private static readonly Dictionary<int, BinaryWriter> writers = new Dictionary<int, BinaryWriter>();

		private static int nextGraphId = 1;

		private readonly string caption;

		public Plotter(string caption)
		{
			this.caption = caption;
		}

		
		public int StartGraph(int batchNr, string testName, int repetition)
		{
			try
			{
				int graphId = nextGraphId++;
				string path = Path.Combine(@"C:\Melsavia\Graphs\", batchNr.ToString(), testName, repetition.ToString());
				Directory.CreateDirectory(path);
				BinaryWriter writer = new BinaryWriter(File.Open(Path.Combine(path, caption), FileMode.Create));
				writers.Add(graphId, writer);
				log.InfoFormat("Graph file #{0} successfully created (batch={1} test={2} repet={3} caption={4})", graphId,
					batchNr, testName, repetition, caption);

				return graphId;
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Failed to create a graph file (batch={0} test={1} repet={2} caption={3}): {4}", batchNr, testName, repetition,
					caption, ex.Message);
				// The counter starts at 1, so 0 is never a valid id, and later calls that pass it
				// fail the lookup and only log.
				return 0;
			}
		}

		
		public void UpdateGraph(int graphId, float x, float y)
		{
			try
			{
				BinaryWriter writer = writers[graphId];
				writer.Write(x);
				writer.Write(y);
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Failed to update graph file #{0}: {1}", graphId, ex.Message);
			}
		}

		
		public void StopGraph(int graphId, float ymin, float ymax)
		{
			try
			{
				BinaryWriter writer = writers[graphId];
				writer.Write(ymin);
				writer.Write(ymax);
				writer.Close();
				writers.Remove(graphId);
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Failed to close graph file #{0}: {1}", graphId, ex.Message);
			}
		}
	}
}
