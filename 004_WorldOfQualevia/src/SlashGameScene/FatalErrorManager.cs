/*
 * Lights up a row of error symbols one at a time, each call to TurnOnSymbol taking the next symbol
 * in the order its path appears in the options. Load must run first: it resolves the configured
 * paths to prefabs and skips any that are missing. TurnOnSymbol then indexes that list with a
 * counter that only grows.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Objects.Models;
using System.Threading.Tasks;

namespace WorldOfQualevia.SlashGameScene
{
    public class FatalErrorManager : PrefabBehavior<FatalErrorManagerShared>, ILoadBehavior
    {
        List<Prefab> errorSymbolList = new List<Prefab>();
        int errorCounter;

        public void Load(LoadArgs e)
        {
            Sender.Visible = Options.visible;
            foreach (ErrorSymbol i in Options.ErrorsList.ESList)
            { 
                var p = Sender.FindObjectByName(i.path) as Prefab;
                if (p != null) {
                    errorSymbolList.Add(p);
                }
                errorCounter = 0;              
            }
        }

        /// <summary>
        /// Pulses the symbol to 1.4 scale over 0.2 s and switches its image to the "on" sprite at
        /// the peak. It then shrinks the symbol back over 0.15 s, and the counter advances only
        /// after both scale steps finish.
        /// </summary>
        public async Task TurnOnSymbol() 
        {
            if (errorCounter == errorSymbolList.Count)
            {
                return;//всего может быть только три ошибки, поэтому при большем числе вызовов ничего не произойдет
            }
            Prefab es = errorSymbolList[errorCounter];
            SpriteItem image = es.FindObjectByName("image") as SpriteItem;
            SpriteItem highlight = es.FindObjectByName("highlight") as SpriteItem;
            var ta = highlight.FindComponent<TransformAnimation>("flash");
            ta?.Start();
            await es.SetScale2D(1.4f, 1.4f, 0.2f);
            image.SpriteImage = "on";
            await es.SetScale2D(1f, 1f, 0.15f);
            errorCounter++;
        }
    }
}
