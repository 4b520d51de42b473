// Plain stand-in of the build-automation host's custom-action API (which can't be had): the
// interfaces that the SSH actions (RentaRel.FinalBuilder.SSH) name.
namespace RentaRel.CustomActionApi.Interop
{
	/// <summary>An object that actions of one project share by name and category.</summary>
	public interface IProjectObject
	{
		string Name { get; }
		string Category { get; }
	}

	public interface ICustomActionDesignTimeContext
	{
		ProjectObjectService ProjectObjectService { get; }
	}

	/// <summary>An action whose design-time registrations the host removes with it.</summary>
	public interface ICustomActionDesignTimeCleanup
	{
		void Cleanup(ICustomActionDesignTimeContext Context);
	}
}
