namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// This interface is implemented by all collections containing step information.
	/// </summary>
	public interface IFlowItemCollection
	{
		bool Contains(IFlowItem item);
		int Add(IFlowItem item);
		void Insert(int index, IFlowItem item);
		void RemoveAt(int index);
		void Remove(IFlowItem item);
	}
}
