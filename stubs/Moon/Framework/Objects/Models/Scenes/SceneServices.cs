// Stand-in for the Moon engine's services of a scene: each is made and loaded on first request.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class SceneServices
	{
		private readonly BasicScene _scene;
		private readonly Dictionary<Type, ISceneService> _services = new Dictionary<Type, ISceneService>();

		public SceneServices(BasicScene scene)
		{
			_scene = scene;
		}

		public T Locate<T>() where T : class, ISceneService, new()
		{
			if (!_services.TryGetValue(typeof(T), out var service))
			{
				service = new T();
				_services[typeof(T)] = service;
				service.Load(_scene);
			}
			return (T)service;
		}
	}
}
