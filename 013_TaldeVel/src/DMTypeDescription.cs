namespace TaldeVel
{
	/// <summary>
	/// Describes a type of data container object.
	/// </summary>
	public abstract class DMTypeDescription  	
	{
	    public string TagName
    {
      // Reads through the abstract method, so every access asks the subclass again and nothing is
      // cached.
      get { return GetXMLTagName();}
    }

    public abstract DMObject Create(CPPDCObjectRef pElementRef );

    public abstract string GetXMLTagName();
	}
}
