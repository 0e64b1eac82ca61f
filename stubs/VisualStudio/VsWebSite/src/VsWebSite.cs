// Stand-in for Visual Studio's web site automation interfaces (VsWebSite): the members the recipes call.
using System.Collections;

namespace VsWebSite
{
	/// <summary>
	/// The automation object of a web site project (Project.Object).
	/// </summary>
	public interface VSWebSite
	{
		AssemblyReferences References { get; }
	}

	/// <summary>
	/// The assembly references of a web site, enumerated as <see cref="AssemblyReference"/>.
	/// </summary>
	public interface AssemblyReferences : IEnumerable
	{
	}

	public interface AssemblyReference
	{
		string Name { get; }

		void Remove();
	}
}
