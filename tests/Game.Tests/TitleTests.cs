using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : GameTest
    {
        [Fact]
        public void NoticeCloseRemovesThePanel()
        {
            Run("load Title", "click Close");
            Assert.Null(Find("Notice"));
        }
    }
}
