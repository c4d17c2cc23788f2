/*
 * Declares a handler that receives a source object and PostMessageArgs.
 */
namespace SoftwarePatterns
{
    public delegate void PostMessageChangeHandler(object source, PostMessageArgs e);

}
