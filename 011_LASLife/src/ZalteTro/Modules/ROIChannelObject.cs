/*
 * Pairs a display name with an arbitrary tag object. ToString returns the name, so controls that
 * list items through ToString show the name, while the tag carries the associated payload.
 */
using System;

namespace ZalteTro.Modules
{
  public class ROIChannelObject
  {
    #region >>> Attributes


    private string m_Name;
    private Object m_Tag;

    #endregion


    #region >>> Constructor
    public ROIChannelObject(string Name, Object Tag) 
    {
      m_Name = Name;
      m_Tag = Tag;
    }
    #endregion


    #region >>> Properties

    public string Name
    {
      get { return m_Name; }
      set { m_Name = value; }
    }

    public Object Tag
    {
      get { return m_Tag; }
      set { m_Tag = value; }
    }

    #endregion

    #region >>> Overides

    /// <summary>
    /// Returns null when Name is null.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }

    #endregion

  }
}
