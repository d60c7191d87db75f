// Stand-in for the Moon engine's editor drawing hook of options.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface IEditorRender
	{
		void EditorRender(EditorRenderArgs e);
	}
}
