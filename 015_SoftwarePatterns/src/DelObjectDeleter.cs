/*
 * Declares a callback delegate type that receives one object to remove.
 */
namespace SoftwarePatterns
{
    public delegate void DelRemoveObject(object AObject);
}
