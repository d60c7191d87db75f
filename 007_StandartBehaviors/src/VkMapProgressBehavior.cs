/*
 * On Load, takes the leaderboard entries for Options.Level from SystemBehaviorsScripts and hides
 * the three user slots. It maps each entry's Id to a slot and queues that entry's Photo50 URL.
 * Each Update starts at most one download. A finished download loads the saved image into the
 * slot's "photo" sprite and makes the slot visible.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors
{
	public class VkMapProgressBehavior : PrefabBehavior<VkMapProgressSharedOptions>, ILoadBehavior, IUpdateBehavior
	{
		private Queue<SystemBehaviors.LoadingItem> _loadingList = new Queue<SystemBehaviors.LoadingItem>();
		private SystemBehaviors.LoadingItem _loadingItem;

		private Dictionary<string, VisualObject> _components = new Dictionary<string, VisualObject>();

		/// <summary>
		/// Runs as async void and is not awaited. Clearing _loadingItem in finally, on success or
		/// failure, is what lets UpdateLoading start the next item.
		/// </summary>
		private async void LoadingTask()
		{
			
			var userId = _loadingItem.UserId;
			try
			{
				await Image.StaticSaveFileFromUrl(_loadingItem.Url, userId);
				// Load added this Id, so the lookup finds it, but the slot may be null. The ?.
				// then skips showing the fourth and later entries.
				VisualObject vo = _components[userId];
				var image = vo?.FindObjectByName("user")?.FindComponent<SpriteImage>("photo");
				if (image != null)
				{
					Image.StaticLoad(image, userId);
					vo.Visible = true;
				}
			}
			catch (System.Exception)
			{
				// A failed download leaves the slot hidden and lets the next item start.
			}
			finally
			{
				_loadingItem = null;
			}
		}

		public void UpdateLoading()
		{
			if (_loadingItem != null)
			{
				return;
			}
			if (_loadingList.Count <= 0)
			{
				return;
			}
			_loadingItem = _loadingList.Dequeue();
			LoadingTask();
		}

		/// <summary>
		/// If there is no grouped result or no entry for Level, the method returns before the slots
		/// are hidden, so their Visible state stays as it was. Two entries with the same Id make
		/// Dictionary.Add throw.
		/// </summary>
		public void Load(LoadArgs e)
		{
			if (SystemBehaviors.Scripting.SystemBehaviorsScripts.LeaderboardGroupedResult == null)
			{
				return;
			}
			if (!SystemBehaviors.Scripting.SystemBehaviorsScripts.LeaderboardGroupedResult.ContainsKey(Options.Level))
			{
				return;
			}
			Options.InternalOptions.LeftUser.Visible = false;
			Options.InternalOptions.CenterUser.Visible = false;
			Options.InternalOptions.RightUser.Visible = false;
			
			var list = SystemBehaviors.Scripting.SystemBehaviorsScripts.LeaderboardGroupedResult[Options.Level];

			for (int i = 0; i < list.Count; i++)
			{
				var vkLeaderboardFriend = list[i];
				var vo = GetVisualObject(i);
				_components.Add(vkLeaderboardFriend.Id, vo);
				_loadingList.Enqueue(new SystemBehaviors.LoadingItem(){Url = vkLeaderboardFriend.Photo50, UserId = vkLeaderboardFriend.Id});
			}
		}
		
		public void Update(UpdateArgs e)
		{
			UpdateLoading();
		}
		
		/// <summary>
		/// Maps positions 0, 1 and 2 to the left, center and right slots. Any other position gets
		/// null.
		/// </summary>
		private VisualObject GetVisualObject(int i)
		{
			switch (i)
			{
				case 0:
					return Options.InternalOptions.LeftUser;
				case 1:
					return Options.InternalOptions.CenterUser;
				case 2:
					return Options.InternalOptions.RightUser;

			}

			return null;
		}
	}
}
