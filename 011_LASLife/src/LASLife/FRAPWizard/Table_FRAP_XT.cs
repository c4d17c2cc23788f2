/*
 * Defines a quantification table of five common entries for FRAP values: the average, first and
 * last pre-bleach values and the first and last post-bleach values, each created by the base class
 * from its label when the table is built.
 */
using GUISubject;
using TaldeVel;
using SoftwarePatterns;
using CommonDataStructures.ROIs;
using CommonDataStructures;
using Quantification;
using LASLife.Commands;


namespace LASLife.FRAPWizard 
{
	// Default features table for calculated features
	internal class Table_FRAP_XT : Table
	{
		public TableEntry_Common Pre;
		public TableEntry_Common FirstPre;
		public TableEntry_Common LastPre;
		public TableEntry_Common FirstPost;
		public TableEntry_Common LastPost;

		public Table_FRAP_XT() : base(2)
		{
			Pre = CreateCommonEntry("Average Pre Bleach");
			FirstPre = CreateCommonEntry("First Pre Bleach");
			LastPre = CreateCommonEntry("Last Pre Bleach");
			FirstPost = CreateCommonEntry("First Post Bleach");
			LastPost = CreateCommonEntry("Last Post Bleach");
		}
	}
}
