// Stand-in for Crystal Reports (CrystalDecisions.*), which can't be had here. The report engine and
// viewer are not rebuilt: a report keeps the data given by SetDataSource and the values given by
// SetParameterValue; PrintToPrinter writes the report's name, its parameter values and the rows of its
// data as plain text to standard output; CrystalReportViewer shows the data of its ReportSource in a
// grid. No .rpt layout is read.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
	/// <summary>Stand-in: a parameter field of a layout.</summary>
	public interface IParameterField { }

	/// <summary>Stand-in: named by the wrappers' toolbox attribute.</summary>
	public class ExportOptions { }

	/// <summary>Stand-in: a viewer's request, handed to GetCustomizedCacheKey.</summary>
	public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
	/// <summary>Stand-in: a report source that a viewer may cache.</summary>
	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport();
		string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request);
	}

	/// <summary>Stand-in: the cache's default timeout.</summary>
	public class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromMinutes(10);
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>Stand-in: a section of a layout.</summary>
	public class Section { }

	/// <summary>Stand-in: the five sections of a layout.</summary>
	public class ReportDefinition
	{
		public readonly List<Section> Sections = new List<Section> { new Section(), new Section(), new Section(), new Section(), new Section() };
	}

	/// <summary>Stand-in: the parameter fields of a layout.</summary>
	public class DataDefinition
	{
		public readonly List<CrystalDecisions.Shared.IParameterField> ParameterFields = new List<CrystalDecisions.Shared.IParameterField>();
	}

	/// <summary>Stand-in: a report that keeps its data and parameter values and prints them as text.</summary>
	public class ReportDocument : Component
	{
		private readonly ReportDefinition reportDefinition = new ReportDefinition();
		private readonly DataDefinition dataDefinition = new DataDefinition();
		private readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

		public ReportDefinition ReportDefinition { get { return reportDefinition; } }
		public DataDefinition DataDefinition { get { return dataDefinition; } }

		/// <summary>The DataSet or DataTable given by SetDataSource.</summary>
		public object DataSource { get; private set; }

		public void SetDataSource(object dataSet) { DataSource = dataSet; }

		public void SetParameterValue(string name, object val) { parameters[name] = val; }

		/// <summary>The first table of the data.</summary>
		public DataTable Table
		{
			get
			{
				DataSet ds = DataSource as DataSet;
				if (ds != null) return ds.Tables.Count > 0 ? ds.Tables[0] : null;
				return DataSource as DataTable;
			}
		}

		/// <summary>Writes the report's name, parameter values and rows to standard output.</summary>
		public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			ReportClass rc = this as ReportClass;
			Console.WriteLine("[" + (rc != null ? rc.ResourceName : GetType().Name) + "]");
			foreach (KeyValuePair<string, object> p in parameters)
				Console.WriteLine(p.Key + " = " + p.Value);
			DataSet ds = DataSource as DataSet;
			List<DataTable> tables = new List<DataTable>();
			if (ds != null) foreach (DataTable t in ds.Tables) tables.Add(t);
			else if (DataSource is DataTable) tables.Add((DataTable)DataSource);
			foreach (DataTable t in tables)
			{
				Console.WriteLine("-- " + t.TableName);
				foreach (DataRow row in t.Rows)
				{
					List<string> cells = new List<string>();
					foreach (DataColumn c in t.Columns)
						cells.Add(c.ColumnName + "=" + (row[c] is byte[] ? "(" + ((byte[])row[c]).Length + " bytes)" : row[c].ToString()));
					Console.WriteLine(string.Join(", ", cells));
				}
			}
			Console.Out.Flush();
		}
	}

	/// <summary>Stand-in: the base of the generated typed wrappers.</summary>
	public abstract class ReportClass : ReportDocument
	{
		public abstract string ResourceName { get; set; }
	}
}

namespace CrystalDecisions.Windows.Forms
{
	/// <summary>Stand-in: a viewer that shows the data of its report in a grid.</summary>
	public class CrystalReportViewer : UserControl
	{
		private readonly DataGridView grid = new DataGridView();
		private object reportSource;

		public CrystalReportViewer()
		{
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			Controls.Add(grid);
		}

		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = value as CrystalDecisions.CrystalReports.Engine.ReportDocument;
				grid.DataSource = rpt == null ? null : rpt.Table;
			}
		}
	}
}
