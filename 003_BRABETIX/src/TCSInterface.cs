namespace BRABETIX {
    
    
    /// <summary>
    /// The server object as clients name it: the ITCS members and the _ITCSEvents events in one
    /// type. It carries the Guid of its default interface ITCS, and <c>new TCS()</c> creates a
    /// TCSClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("22036761-7A0A-11D2-BB7E-00104B43E7C1")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(BRABETIX.TCSClass))]
    public interface TCS : BRABETIX.ITCS, BRABETIX._ITCSEvents_Event {
    }
}
