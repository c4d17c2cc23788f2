/*
 * Four small holders for AOTF, AOBS, mirror slider and PMT values, each implementing ICloneable.
 * Each Clone builds a new instance and copies every field into it one by one. The int, bool and
 * double fields are copied by value, so changing a clone's number or flag does not touch the
 * original.
 */
using System;
using BRABETIX;
using SoftwarePatterns;


namespace HWServerConnection
{
	// Supporting classes/struct
	
	public class AOTFValues : ICloneable
	{		
		public int eQualifier;
		public int nIndexOfChangedLaserLine;
		public bool bLowIsChanged;
		public double LaserIntensity;
		/// <summary>
		/// Returns object, so callers must cast back to AOTFValues. A field added to this class
		/// must also be copied here, or the clone keeps that field's default value.
		/// </summary>
		unsafe public object Clone()
		{
			AOTFValues MyClone = new AOTFValues();
			
			MyClone.eQualifier = eQualifier;
			MyClone.nIndexOfChangedLaserLine = nIndexOfChangedLaserLine;
			MyClone.bLowIsChanged = bLowIsChanged;
			MyClone.LaserIntensity = LaserIntensity;
			return MyClone;
		}
	}
	 
	public class AOBSValues : ICloneable
	{
		public int nLaserLine;
		public int nIntensityDev;
		public double dIntensityWorld;
		unsafe public object Clone()
		{
			AOBSValues MyClone = new AOBSValues();
			
			MyClone.nLaserLine = nLaserLine;
			MyClone.nIntensityDev = nIntensityDev;
			MyClone.dIntensityWorld = dIntensityWorld;
			return MyClone;
		}
	}
	 
	public class MirrorSliderValue : ICloneable
	{
		public EChannel eChannel;
		public double wLeft;
		public double wRight;
		unsafe public object Clone()
		{
			MirrorSliderValue MyClone = new MirrorSliderValue();
			
			MyClone.eChannel = eChannel;
			MyClone.wLeft = wLeft;
			MyClone.wRight = wRight;
			return MyClone;
		}
	}
	
	public class PMTActiveValue : ICloneable
	{
		public EChannel eChannel;
		public bool bActive;
		unsafe public object Clone()
		{
			PMTActiveValue MyClone = new PMTActiveValue();
			
			MyClone.eChannel = eChannel;
			MyClone.bActive = bActive;
			return MyClone;
		}
	}

}
