namespace HWServerConnection
{
    /// <summary>
    /// Sets the lambda-lambda (excitation and emission scan) setting back to its defaults.
    /// </summary>
    public class CommandSettings_ResetLambdaLambdaSetting
        : CommandSettings
    {
        protected override bool DoCommand()
        {
            Set("Command", "ResetLambdaLambdaSetting");
            return base.DoCommand();
        }
    }
}
