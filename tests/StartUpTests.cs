using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void J01_StartUp()
    {
        TestGame.Start();
        Assert.Equal(0, Program.Main());
        Assert.True(Saver.Instance.isReady);
        Assert.Equal("Win", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // A second start finds the save: no tutorial any more, the menu shows the beans that the run won.
        TestGame.Restart();
        Assert.False(GameControler.Instance.tutorial);
        Assert.Equal(Saver.Instance.greenBeans.ToString(), GameObject.Find("CanvasOnScreen/Points/GreenBeanText").GetComponent<Text>().text);
        Assert.True(Saver.Instance.greenBeans > 0);
        Assert.Equal("Run!", LocalizationManager.instance.GetLocalizedValue("text_run"));
        Assert.Empty(Engine.Exceptions);
    }
}
