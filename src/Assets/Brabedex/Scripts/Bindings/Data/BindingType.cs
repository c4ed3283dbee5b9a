namespace Assets.Brabedex.Scripts.Bindings.Data
{
	/// <summary>
	/// How a property changes in a transition: smoothly, in one step, or not at all.
	/// </summary>
	public enum BindingType
	{
		Continuous,
		Discrete,
		NoBinding
	}
}
