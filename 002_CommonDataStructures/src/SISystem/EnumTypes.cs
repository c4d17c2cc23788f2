namespace CommonDataStructures.SISystem
{
  public enum EnumSINominator
  {
    /// <summary>
    /// Each value is the prefix's character code, so a cast to char gives the symbol, for example
    /// (char)eKiloCh is 'K'.
    /// </summary>
    eYottaCh=(int)'Y',        //-> 10E24
    eZetaCh=(int)'Z',         //-> 10E21
    eExaCh=(int)'E',          //-> 10E18
    ePetaCh=(int)'P',         //-> 10E15
    eTeraCh=(int)'T',         //-> 10E12
    eGigaCh=(int)'G',         //-> 10E09
    eMegaCh=(int)'M',         //-> 10E06
    eKiloCh=(int)'K',         //-> 10E03
    /// <summary>
    /// A space means "no prefix", a factor of 1.
    /// </summary>
    eNoneCh=(int)' ',         // = 0
    eMilliCh=(int)'m',        //-> 10E-3
    /// <summary>
    /// 181 is the Latin-1 micro sign, since the symbol is not ASCII.
    /// </summary>
    eMikroCh=(int)(181),      //µ -> 10E-6
    eNanoCh=(int)'n',         //-> 10E-9
    ePikoCh=(int)'p',         //-> 10E-12
    eFemtoCh=(int)'f',        //-> 10E-15
    eAttoCh=(int)'a',         //-> 10E-18
    eZeptoCh=(int)'z',        //-> 10E-21
    eYoctoCh=(int)'y',        //-> 10E-24
  }

  public enum EnumSIBaseUnits
  {
    eLength,          //..m
    eMass,            //..g
    eTime,            //..s
    eCurrent,         //..A
    eTemperature,     //..K
    eMolarMass,       //..mol
    eLightStrength,   //..cd
    eByte,            //..B
    eDegree,          //..°          // only for decission in the workbench not a real SI!
    eSteradiant,      //..rad        // only for decission in the workbench not a real SI!
    eFrequency,       //..Hz
    eForce,           //..N
    ePressure,        //..Pa
    eEnergy,          //..J
    ePower,           //..W
    ePotential,       //..V
    eLightcurrent,    //..lm
    eLightningStrength//..lx
  }

  public enum EnumDataFormat
  {
    eNice,
    eSI,
    eScientific
  }

  // v2.8: entfernt, für TMCFS kompatibilität wieder eingeführt
  public enum EnumSIPotentials
  {
    /// <summary>
    /// Each value is the base-10 exponent, so the factor is 10 to that power, for example eMilli=-3
    /// is 0.001.
    /// </summary>
    eYotta=24,        //-> 10E24
    eZeta=21,         //-> 10E21
    eExa=18,          //-> 10E18
    ePeta=15,         //-> 10E15
    eTera=12,         //-> 10E12
    eGiga=9,          //-> 10E09
    eMega=6,          //-> 10E06
    eKilo=3,          //-> 10E03
    eNone=0,          // = 0
    eMilli=-3,         //-> 10E-3
    eMikro=-6,         //-> 10E-6
    eNano=-9,          //-> 10E-9
    ePiko=-12,          //-> 10E-12
    eFemto=-15,         //-> 10E-15
    eAtto=-18,          //-> 10E-18
    eZepto=-21,         //-> 10E-21
    eYocto=-24,         //-> 10E-24
  }
}
