using System;
using System.Diagnostics;
using System.Drawing;

using CommonDataStructures.Dyes;
using SoftwarePatterns;

namespace CommonDataStructures.SpectralDataBase
{
	/// <summary>
	/// Converts the available dyes into spectra of the spectral database.
	/// </summary>
	public class DyeToSpectrumConv
	{
		/// <summary>
		/// Creates a graph with its own axis from the given points.
		/// </summary>
		/// <param name="Points">points, X used as axis value and Y as graph value</param>
		/// <returns>the created graph</returns>
		private static IGraph CreateGraph(PointF[] Points)
		{
			Axis axis = new Axis();
			Graph graph = new Graph(axis);
			GraphValue val;
			// Each point gets its own axis entry in input order, so the axis index is the same as
			// the point position.
			foreach (PointF point in Points)
			{
				val = new GraphValue();
				val.AxisIndex = axis.Add(point.X);
				val.Value = point.Y;
				graph.Add(val);
			}
			return graph;
		}

		private static void CreateSpectrum(Dye d)
		{
			string s = d.Fullname;
			// Characters that could disrupt the stored spectrum name are replaced with
			// underscores.
			s = s.Replace(" ", "_");
			s = s.Replace("'", "_");
			s = s.Replace("'", "_");
			s = s.Replace(",", "_");
			s = s.Replace("/", "_");
			s = s.Replace("\\", "_");

			PointF[] emiPoints = d.EmissionGraph;

			Spectrum spec;

			SpecrumType Type = SpecrumType.Dye;

			if (emiPoints != null && emiPoints.Length > 0)
			{
				spec = SpectralDataBase.Instance.Create("Alrinor", s);
				spec.Type = Type;
				spec.Name = d.Name;
				spec.Cube = d.Cube;
				spec.FullName = d.Fullname;
				spec.Comment = d.Comment;
				spec.ContrastingMethod = d.ContrastingMethod;
				spec.Excitation = d.Excitation;
				spec.Emission = d.Emission;
				spec.Date = d.Date;

				spec.EmissionGraph = DyeToSpectrumConv.CreateGraph(d.EmissionGraph);
				spec.ExcitationGraph = DyeToSpectrumConv.CreateGraph(d.ExcitationGraph);
				spec.Save();
			}
			else
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write("{0} ({1}) has no graph", d.Name, s);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Every available dye is processed, one after another; a dye without a graph is only
		/// traced, and the loop goes on.
		/// </summary>
		public static void Do()
		{
			Dye[] dyes = DyeRepository.Instance.AvailableDyes;
			foreach (Dye d in dyes)
			{
				CreateSpectrum(d);
			}
		}
	}
}
