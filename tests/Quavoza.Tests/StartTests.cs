using System;
using System.Collections.Generic;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>The start, run as play/ runs it: the sound prompt, a typed answer, the opening, the load and the first screen.</summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheSoundPromptAndATypedAnswerMovesOn()
        {
            EngineHost.Reset();
            YXCanvas.quitAppIng = false; // as the app starts; an earlier test's teardown of paintCanvas leaves it set
            List<string> lines = new List<string>();
            Action<string> output = EngineHost.Output;
            EngineHost.Output = lines.Add;
            try
            {
                Scene1.Start(Scene1.FindResources());
                Scene1.Command("frames 5");
                Assert.Contains("[text] Turn on sound?", lines);
                Assert.Contains("[text] Yes", lines);
                Assert.Contains("[text] No", lines);
                Assert.Equal(paintCanvas.pcType_setMusic, paintCanvas.pcanvas.type);

                Scene1.Command("click 10 1126");   // "Yes", bottom left
                Scene1.Command("frames 20");
                Assert.True(pvs.soundOpening);
                Assert.NotEqual(paintCanvas.pcType_setMusic, paintCanvas.pcanvas.type);
                Assert.Equal(Menu.menuState_StartAction, paintCanvas.pcanvas.menu.state);

                // the opening plays through the fade while the game loads its scene and builds the main menu screen
                Scene1.Command("frames 400");
                paintCanvas pc = paintCanvas.pcanvas;
                Assert.NotNull(pc.scene);
                Assert.Equal(paintCanvas.pcType_loadOver, pc.type);
                Assert.Equal(-1, pc.loadIndex[0]);
                Assert.IsType<UI_gaodianwar_MainMenu>(pc.scene.sod.sdu.UISP_INDEX[yxvar._UISP_gaodianwar_MainMenu]);
            }
            finally { EngineHost.Output = output; }
        }
    }
}
