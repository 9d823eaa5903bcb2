/*
 * Runs the loading scene. LoadScene stores the target in a static field and opens "load". This
 * component's Start there checks release age and then loads the target asynchronously while
 * filling a slider. Activation is held back until the bar reaches full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景切换时进度条管理，
/// </summary>
public class LoadSceneManager : MonoBehaviour
{
    //进度条对象
    public Slider loadBar;

    /// <summary>
    /// Static so it survives the scene switch into "load", where Start reads it.
    /// </summary>
    public static string nextScene = "game";

    void Start()
    {

        if (WaitForCheck())
        {
            StartCoroutine(StartLoading());
        }

   }

    public bool WaitForCheck()
    {
        System.DateTime releaseTime = new System.DateTime(2017, 10, 1);
        // Once more than 365 days have passed since the fixed release date, a blocking update
        // message appears and loading never starts. Its positive button opens the developer's
        // page.
        if ((System.DateTime.Now - releaseTime).Days > 365) {
            MessageBoxPanel.instance.ShowMessage("发现新版本请更新！", -1).PositiveButtonAddListener(
                delegate {
                    MoreGame();
                });
            return false;
        }
        return true;
    }

    public void MoreGame()
    {
        Application.OpenURL("https://games.example/developer");
    }

    //开始读取场景的方法，分两阶段，第一阶段进度条走0.9，第二阶段0.1
    IEnumerator StartLoading()
    {

        float displayProgress = 0.0f;
        float toProgress = 0.0f;
        // With activation disabled, progress stops at 0.9, which is why the first loop ends there.
        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        //激活前一阶段对象，让进度条走0.9
        op.allowSceneActivation = false;
        //判断场景过度进度条是否到0.9
        while (op.progress < 0.9f)
        {
            toProgress = op.progress;
            //逐步增加到0.9，0.01是0.9分的总份数
            while (displayProgress < toProgress)
            {
                displayProgress += 0.01f;
                //改变slider进度条
                loadBar.value = displayProgress;
                yield return new WaitForEndOfFrame();
            }
            // 进度没有超过显示值时也让出这一帧，等待加载
            yield return new WaitForEndOfFrame();
        }

        //让进度条走0.1
        toProgress = 1.0f;
        while (displayProgress < toProgress)
        {
            // Adding 1 fills the remainder in a single frame.
            displayProgress += 1;
            //改变slider进度条
            loadBar.value = displayProgress;
            yield return new WaitForEndOfFrame();
        }
        //激活下一阶段对象，让进度条向前走0.1
        op.allowSceneActivation = true;
    }

    /// <summary>
    /// 加载场景入口方法
    /// </summary>
    /// <param name="sceneName">场景名</param>
    /// <param name="isOpenLoadBar">是否开启进度条</param>
    public static void LoadScene(string sceneName, bool isOpenLoadBar = false)
    {
        if (isOpenLoadBar)
        {
            nextScene = sceneName;
            SceneManager.LoadScene("load");
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
