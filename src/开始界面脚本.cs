/*
 * Start-screen buttons: one plays a click and quits the application, the other plays it, waits 0.4
 * s of real time and loads 主界面.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class 开始界面脚本 : MonoBehaviour
{
    public Button button, buttona;
    public AudioSource 按钮音效;


    private void OnEnable()
    {
        // Added here and removed in OnDisable, so re-enabling the object does not register each
        // handler twice.
        button.onClick.AddListener(StartGame);
        buttona.onClick.AddListener(QuitGame);
    }
    private void OnDisable()
    {
        button.onClick.RemoveListener(StartGame);
        buttona.onClick.RemoveListener(QuitGame);
    }
    void QuitGame()
    {
        按钮音效.Play();
        Application.Quit();
    }
    void StartGame()
    {
        StartCoroutine(切换场景("主界面"));
    }

    IEnumerator 切换场景(string 场景名)
    {
        按钮音效.Play();
        yield return new WaitForSecondsRealtime(0.4f);
        SceneManager.LoadSceneAsync(场景名);
    }
}
