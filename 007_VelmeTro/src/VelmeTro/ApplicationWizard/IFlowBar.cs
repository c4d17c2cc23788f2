namespace VelmeTro.ApplicationWizard
{
	/// <summary>
 /// This interface is implemented by all controls holding and showing
 /// flow items (step information).
	/// </summary>
 public interface IFlowBar
 {
  bool ContainsItem(IFlowItem value);
  void AddItem(IFlowItem item);
  void RemoveItem(int stepNumber);
  void ShowStep(string stepName);
  void ShowStep(int stepIndex);
  void EnableStep(string stepName);
  void CalculateItemRegions();
  void DoInvalidate();
 }
}
