// Stand-in for the Moon engine's editor drawing hook of prefab options.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface IPrefabOptionsEditorRender
	{
		void EditorRender(PrefabOptionsEditorRenderArgs e);
	}
}
