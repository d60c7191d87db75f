using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Players;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class BoxSharedOptions : PrefabBehaviorOptions<BoxInternalOptions>
	{
		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}

	/// <summary>
	/// A box the hero carries onto pressure buttons. Tapped, it calls the hero, who takes it up when
	/// he stops within PickupDistance of it with free hands; it then rides with him until he puts it
	/// down (ZaldezoBehavior.PutBox).
	/// </summary>
	public class BoxBehavior : ZaldezoAnimatorBehaviorBase<BoxSharedOptions, BoxInternalOptions, BoxAnimatorOptions>, IBoxBehavior
	{
		private ISoundSource _soundPut;

		public bool Carried { get; private set; }

		public Vector BoxPosition
		{
			get { return Sender.AbsolutePosition; }
		}

		/// <summary>
		/// Where the box's drawing sits from its position.
		/// </summary>
		public Vector Offset
		{
			get { return Options.InternalOptions.Animator?.Transform.Position ?? Vector.Empty; }
		}

		protected override StateController InstanciateStateController()
		{
			return new BoxController(this);
		}

		public override void Preload()
		{
			SceneGraphBehavior.Boxes.Add(this);
		}

		public override void Load(LoadArgs e)
		{
			base.Load(e);
			_soundPut = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundPut);
			if (Options.InternalOptions.Animator is VisualControl visualControl)
			{
				visualControl.AllowUserInteractionsForParents();
				visualControl.DownHandler = DownHandler;
			}
		}

		private void DownHandler(VisualControl visualControl, MotionData motionData)
		{
			var zaldezo = SceneGraphBehavior.Zaldezo;
			if (Carried || zaldezo == null || SceneGraphBehavior.ActualPlayer != zaldezo || !zaldezo.FreeHands)
				return;

			zaldezo.SetFinishAction(() => TakeBy(zaldezo));
			zaldezo.MoveToPosition(BoxPosition, Vector.Empty);
		}

		/// <summary>
		/// The hero takes the box if he stands near enough and has free hands.
		/// </summary>
		public bool TakeBy(ZaldezoBehavior zaldezo)
		{
			if (Carried || (zaldezo.GetPosition() - BoxPosition).GetLengthXY() > Options.InternalOptions.PickupDistance)
				return false;
			if (!zaldezo.TakeBox(this))
				return false;
			Carried = true;
			zaldezo.PlayVoiceGrapLoot();
			return true;
		}

		public void Carry(Vector position)
		{
			Sender.AbsolutePosition = new Vector(position.x, position.y, Sender.AbsolutePosition.z);
		}

		public void Put(Vector position)
		{
			Carried = false;
			Carry(position);
			_soundPut?.Play();
		}
	}
}
