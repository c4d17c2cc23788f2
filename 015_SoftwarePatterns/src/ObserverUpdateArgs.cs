/*
 * Declares the handler signature used by UpdateEvent on observers.
 */
using System;

namespace SoftwarePatterns
{
    public delegate void ObserverUpdateHandler( object source, EventArgs e );
}
