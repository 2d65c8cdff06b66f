using System;
using System.Collections.Generic;
using quavoza;
using UnityEngine;
using Xunit;

namespace Quavoza.Tests
{
    /// <summary>The start, run as play/ runs it: the sound prompt, then a typed answer.</summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheSoundPromptAndATypedAnswerMovesOn()
        {
            EngineHost.Reset();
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
            }
            finally { EngineHost.Output = output; }
        }
    }
}
