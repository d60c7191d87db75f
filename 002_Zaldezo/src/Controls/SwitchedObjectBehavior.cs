using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class SwitchedObjectInternalOptions : PrefabInternalOptions
	{
		/// <summary>
		/// Shown while the object is switched on; hidden while it is off.
		/// </summary>
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject EnabledView { get; set; }
	}

	[GenerateBooster]
	public class SwitchedObjectSharedOptions : BasicPrefabBehaviorOptions<SwitchedObjectInternalOptions>
	{
		public bool Enabled { get; set; }
	}

	/// <summary>
	/// A level object that a lever, a button or a script switches on and off; the map draws it with
	/// its on or off picture (component 1 or 0).
	/// </summary>
	public abstract class SwitchedObjectBehavior<TOptions> : ZaldezoPrefabBehaviorBase<TOptions>, ITriggerBehavior
		where TOptions : SwitchedObjectSharedOptions
	{
		public virtual bool Enabled
		{
			get { return Options.Enabled; }
			set
			{
				Options.Enabled = value;
				UpdateView();
			}
		}

		public override void Load(Moon.Framework.Objects.LoadArgs e)
		{
			UpdateView();
		}

		public override int GetMapComponentIndex()
		{
			return Enabled ? 1 : 0;
		}

		private void UpdateView()
		{
			if (Options.InternalOptions.EnabledView != null)
				Options.InternalOptions.EnabledView.Visible = Options.Enabled;
		}
	}
}
