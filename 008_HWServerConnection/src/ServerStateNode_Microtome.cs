/*
 * A server state node named "Microtome" with twelve entries, all of them read-only
 * ITSubjectEntryReadOnly and none with children. The constructor creates each one through
 * CreateConnectedEntry with a server-side name and an initial value. Every initial value is zero
 * or false.
 */
using System;
using BRABETIX;
using TaldeVel;
using CommonDataStructures;
using HWServerConnection;
using SoftwarePatterns;

namespace HWServerConnection
{
	public class ServerStateNode_Microtome : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "Microtome"; }
		}
		
		public ITSubjectEntryReadOnly<bool> CanDoMicrotome;		
		/// <summary>
		/// CuttingSpeed and Version are float. Their initial values are written as 0.0f to match
		/// the type argument.
		/// </summary>
		public ITSubjectEntryReadOnly<float> CuttingSpeed;		
		public ITSubjectEntryReadOnly<int> FeedIncrement;		
		public ITSubjectEntryReadOnly<int> UltramillerSpeed;
		public ITSubjectEntryReadOnly<int> ActualFeed;
		public ITSubjectEntryReadOnly<int> ActualCuts;
		public ITSubjectEntryReadOnly<int> TotalCuts;
		public ITSubjectEntryReadOnly<bool> IsConnected;
		public ITSubjectEntryReadOnly<bool> UnexpectedSetting;
		public ITSubjectEntryReadOnly<float> Version;
		public ITSubjectEntryReadOnly<int> UpdateCounter;
		public ITSubjectEntryReadOnly<int> RecommendedFeedIncrement;		
		
		public ServerStateNode_Microtome() : base(StaticNodeName)
		{
			CanDoMicrotome = CreateConnectedEntry<bool>("CanDoMicrotome", false);
			CuttingSpeed = CreateConnectedEntry<float>("CuttingSpeed", 0.0f);
			FeedIncrement = CreateConnectedEntry<int>("FeedIncrement", 0);
			// RecommendedFeedIncrement is created second in line, after FeedIncrement, though it
			// is declared last. The order of creation does not follow the order of declaration.
			RecommendedFeedIncrement = CreateConnectedEntry<int>("RecommendedFeedIncrement", 0);
			UltramillerSpeed = CreateConnectedEntry<int>("UltramillerSpeed", 0);
			ActualFeed = CreateConnectedEntry<int>("ActualFeed", 0);
			ActualCuts = CreateConnectedEntry<int>("ActualCuts", 0);
			TotalCuts = CreateConnectedEntry<int>("TotalCuts", 0);
			IsConnected = CreateConnectedEntry<bool>("IsConnected", false);
			UnexpectedSetting = CreateConnectedEntry<bool>("UnexpectedSetting", false); 
			Version = CreateConnectedEntry<float>("Version", 0.0f);
			UpdateCounter = CreateConnectedEntry<int>("UpdateCounter", 0);
		}
	}
}
