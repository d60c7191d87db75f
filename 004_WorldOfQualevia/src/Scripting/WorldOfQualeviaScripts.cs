using WorldOfQualevia.Menu;
using WorldOfQualevia.SlashGameScene;
using System;
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.ScriptFunctions;

namespace WorldOfQualevia.Scripting {
  /// <summary>
  /// В этом классе должны быть объявлены только функции.
  /// </summary>
  [GenerateReflection]
  [MoonDisplayName("WorldOfQualevia")]
  public class WorldOfQualeviaScripts: IDataPackageReference, IScriptFacadeReference {
    /// <summary>
    /// Ссылка на файл с кодом
    /// </summary>
    public DataPackage DataPackage { get; set; }

    /// <summary>
    /// Фасад с функциями для скриптов
    /// </summary>
    public ScriptFacade ScriptFacade { get; set; }


    /// <summary>
    /// Определить текущее время суток
    /// </summary>
    [MoonBrowsable]
    public string GetTOD() {
      // Returns null when the current scene's behavior is not CarouselNavigation, so callers must
      // handle a null section.
      var behav = DataPackage.CurrentScene.BehaviorInstance as CarouselNavigation;
      if (behav != null) {
        return behav.currentTOD();
      }
      return null;
    }

    /// <summary>
    /// Установить нужный угол поворота и "наехать" на нужное TOD
    /// </summary>
    [MoonBrowsable]
    public void SetAngle(float angle, string tod) {
      // Does nothing outside the carousel scene.
      var behav = DataPackage.CurrentScene.BehaviorInstance as CarouselNavigation;
      if (behav != null) {
        behav.SetAngle(angle, tod);
      }
    }

    /// <summary>
    /// Запустить игру на разрезание бомб
    /// </summary>
    [MoonBrowsable]
    public void StartSlashGame() {
      // Starting the game means asking for the next set; nothing happens if the scene has no
      // SlashGame behavior.
      var behav = DataPackage.CurrentScene.BehaviorInstance as SlashGame;
      if (behav != null) {
        behav.NextSet();
      }
    }

    /// <summary>
    /// Перезапустить игру на разрезание бомб
    /// </summary>
    [MoonBrowsable]
    public void RestartSlashGame() {
      var behav = DataPackage.CurrentScene.BehaviorInstance as SlashGame;
      if (behav != null) {
        behav.ResetGame();
      }
    }

    /// <summary>
    /// Посчитать заполненность меша для выполнения задачи
    /// </summary>
    [MoonBrowsable]
    public float GetMeshFillRate(MeshSpriteItem obj) {
      // A null object or one without VertexPaint counts as 0 fill, so a task check reads it as
      // nothing painted.
      if (obj != null) {
        var behav = obj.BehaviorInstance as Common.VertexPaint;
        if (behav != null) {
          return behav.GetFillRate();
        }
      }
      return 0;
    }

    /// <summary>
    /// Активировать vertex painting
    /// </summary>
    [MoonBrowsable]
    public void ActivateVertexPaint(MeshSpriteItem obj, bool value) {
      // Painting is turned on or off through the behavior's enabled flag; other objects are left
      // as they are.
      if (obj != null) {
        var behav = obj.BehaviorInstance as Common.VertexPaint;
        if (behav != null) {
          behav.enabled = value;
        }
      }
    }

    /// <summary>
    /// "Прокрутить" синхронно полосу выбора и главное окно
    /// </summary>
    [MoonBrowsable]
    public void UpdateScrollPane(int index) {
      // The index is passed on unchanged; does nothing outside a ScrollPane scene.
      var behav = DataPackage.CurrentScene.BehaviorInstance as ConfectioneryScene.ScrollPane;
      if (behav != null) {
        behav.UpdateThumbnails(index);
      }
    }

    /// <summary>
    /// Unlike the functions above, obj is not checked for null before its BehaviorInstance is read.
    /// </summary>
    [MoonBrowsable]
    public void CircularEntryStart(Moon.Framework.Objects.Models.Entities.Dummy obj) {
      var behav = obj.BehaviorInstance as ConfectioneryScene.CircularEntry;
      if (behav != null) {
        behav.StartEntry();
      }
    }

    /// <summary>
    /// async void: the caller cannot await the next set, and an exception thrown in it is not
    /// returned to the caller.
    /// </summary>
    [MoonBrowsable]
    public async void FindClothesNextSet(string clothesId, bool final) {
      var behav = DataPackage.CurrentScene.BehaviorInstance as Clothes.FindClothes;
      if (behav != null) {
        await behav.NextSet(clothesId, final);
      }
    }
  }
}
