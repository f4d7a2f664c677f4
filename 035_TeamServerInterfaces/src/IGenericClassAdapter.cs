namespace TeamServer.Interfaces
{
	/// <summary>
	/// Adapter for items of any registered class (025 GenericClassAdapter, GenericExtensionAdapter);
	/// it is used through the item adapter interface.
	/// </summary>
	public interface IGenericClassAdapter : IItemAdapter
	{
	}
}
