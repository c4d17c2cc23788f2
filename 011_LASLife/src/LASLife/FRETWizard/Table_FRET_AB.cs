/*
 * Defines the per-ROI results table of acceptor bleaching FRET: donor and acceptor means before
 * and after bleaching plus the efficiency; CalculatorFRET_AB fills one instance per ROI with
 * values rounded to two places, efficiency to four.
 */
using GUISubject;
using TaldeVel;
using SoftwarePatterns;
using CommonDataStructures.ROIs;
using CommonDataStructures;
using Quantification;
using LASLife.Commands;


namespace LASLife.FRETWizard 
{
	// AB FRET table. This table is displayed inside the calculator class
	// and displayed some results.
	internal class Table_FRET_AB : Table
	{
		public TableEntry_Common DonorPre;
		public TableEntry_Common DonorPost;
		public TableEntry_Common AcceptorPre;
		public TableEntry_Common AcceptorPost;
		public TableEntry_Common Efficency;

		public Table_FRET_AB() : base(1)
		{
			DonorPre = CreateCommonEntry("Donor Pre");
			DonorPost = CreateCommonEntry("Donor Post");
			AcceptorPre = CreateCommonEntry("Acceptor Pre");
			AcceptorPost = CreateCommonEntry("Acceptor Post");
			Efficency = CreateCommonEntry("Efficiency");
		}
	}
}
