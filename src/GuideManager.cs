using System.Collections;
using UnityEngine;

/// <summary>
/// Пояснения при завершении матча,
/// что какие куски делает, почему скучно там набегало и т.д.
/// </summary>
public class GuideManager : MonoBehaviour {
    public static GuideManager instance;
    // Объект в котором все эти пояснения лежат
    public GameObject endGameGuideHolder;
    // ПОЯСНЕНИЯ (1 из 13: про тренды)
    public GameObject endGameTrendingGuideHolder;
    // ПОЯСНЕНИЯ (2 из 13: про брюлики)
    public GameObject endGameDiamondGuideHolder;
    // ПОЯСНЕНИЯ (3 из 13: про пачки)
    public GameObject endGameBoxGuideHolder;
    // ПОЯСНЕНИЯ (4 из 13: про заставки)
    public GameObject endGameIntroGuideHolder;
    // ПОЯСНЕНИЯ (5 из 13: про лайк/окей)
    public GameObject endGameReactionGuideHolder;
    // ПОЯСНЕНИЯ (6 из 13: про свет)
    public GameObject endGameLightGuideHolder;
    // ПОЯСНЕНИЯ (7 из 13: про камеру)
    public GameObject endGameCameraGuideHolder;
    // ПОЯСНЕНИЯ (8 из 13: про бомбы)
    public GameObject endGameBombGuideHolder;
    // ПОЯСНЕНИЯ (9 из 13: про уникальность идеи)
    public GameObject endGameUniqueGuideHolder;
    // ПОЯСНЕНИЯ (10 из 13: про коллабы)
    public GameObject endGameCollabGuideHolder;
    // ПОЯСНЕНИЯ (11 из 13: про бустеры)
    public GameObject endGameBoostGuideHolder;
    // ПОЯСНЕНИЯ (12 из 13: про инструменты)
    public GameObject endGameRepairGuideHolder;
    // ПОЯСНЕНИЯ (13 из 13: про 18+)
    public GameObject endGameDemonetisationGuideHolder;
    // Строки для сейва
    public string endGameTrendingSaveString = "EGtrend";
    /// <summary>
    /// These keys are public fields, so values set in the Inspector replace these defaults.
    /// Changing a key makes its guide count as unseen again for existing saves. Each key must be
    /// unique, or one guide would mark another as seen.
    /// </summary>
    public string endGameDiamondSaveString = "EGdiamond";
    public string endGameBoxSaveString = "EGbox";
    public string endGameIntroSaveString = "EGintro";
    public string endGameReactionSaveString = "EGreaction";
    public string endGameLightSaveString = "EGlight";
    public string endGameCameraSaveString = "EGcamera";
    public string endGameBombSaveString = "EGbomb";
    public string endGameUniqueSaveString = "EGuniq";
    public string endGameCollabSaveString = "EGcol";
    public string endGameBoostSaveString = "EGboost";
    public string endGameRepairSaveString = "EGrepair";
    public string endGameDemonetisationSaveString = "EGdemo";

    private void Awake() {
        // The last GuideManager to run Awake becomes the shared instance. Callers that use it
        // before Awake has run will get null.
        instance = this;
    }

    #region Пояснения при завершении матча
    /// <summary>
    /// Выдаём пояснение на основе того, что произошло за матч
    /// </summary>
    public void HandleAfterGameGuides() {
        // Очищаем пояснения
        endGameTrendingGuideHolder.SetActive(false);
        // All thirteen panels are hidden first, so a panel left on from an earlier match never
        // shows next to the new one.
        endGameDiamondGuideHolder.SetActive(false);
        endGameBoxGuideHolder.SetActive(false);
        endGameIntroGuideHolder.SetActive(false);
        endGameReactionGuideHolder.SetActive(false);
        endGameLightGuideHolder.SetActive(false);
        endGameCameraGuideHolder.SetActive(false);
        endGameBombGuideHolder.SetActive(false);
        endGameUniqueGuideHolder.SetActive(false);
        endGameCollabGuideHolder.SetActive(false);
        endGameBoostGuideHolder.SetActive(false);
        endGameRepairGuideHolder.SetActive(false);
        endGameDemonetisationGuideHolder.SetActive(false);
        // Строка для направления под пояснение
        string guideDirection = "Empty";
        // Если использована идея в тренде и ещё не была разжевана
        if(GameManager.instance.currentItemIsTrending &&
            PlayerPrefs.GetInt(endGameTrendingSaveString) != 1) {
            // Each later check overwrites this value, so when several apply, the last matching one
            // in this order wins. Bomb has the highest priority and Trends the lowest.
            guideDirection = "Trends";
        }
        // Если взяли брюлики и это первый раз
        if(GameManager.pickedUpDiamondThisGame &&
            PlayerPrefs.GetInt(endGameDiamondSaveString) != 1) {
            guideDirection = "Diamonds";
        }
        // Если идея не уникальная и это первый раз
        if(!GameManager.instance.currentItemIsUnique &&
             PlayerPrefs.GetInt(endGameUniqueSaveString) != 1) {
            guideDirection = "Unique";
        }
        // Если взяли пачку и это первый раз
        if(GameManager.pickedUpBoxThisGame &&
            PlayerPrefs.GetInt(endGameBoxSaveString) != 1) {
            guideDirection = "Box";
        }
        // Если включали интро и это первый раз
        if(GameManager.usedIntroThisGame &&
            PlayerPrefs.GetInt(endGameIntroSaveString) != 1) {
            guideDirection = "Intro";
        }
        // Если включали реакцию и это первый раз
        if(GameManager.usedReactionThisGame &&
            PlayerPrefs.GetInt(endGameReactionSaveString) != 1) {
            guideDirection = "Reaction";
        }
        // Если чинили и это первый раз
        if(GameManager.pickedUpRepairThisGame &&
            PlayerPrefs.GetInt(endGameRepairSaveString) != 1) {
            guideDirection = "Repair";
        }
        // Если пользовались бустерами и это первый раз
        if(GameManager.pickedUpBoostThisGame &&
            PlayerPrefs.GetInt(endGameBoostSaveString) != 1) {
            guideDirection = "Boost";
        }
        // Если освещение плохое и это первый раз
        if(GameManager.instance.RequestLightPerfection(GameManager.selectedLight - 1) <= 0.33f &&
            PlayerPrefs.GetInt(endGameLightSaveString) != 1) {
            guideDirection = "Light";
        }
        Debug.Log(GameManager.instance.RequestCameraPerfection(GameManager.selectedCamera - 1));
        // Если камера плохая и это первый раз
        if(GameManager.instance.RequestCameraPerfection(GameManager.selectedCamera - 1) <= 0.33f &&
            PlayerPrefs.GetInt(endGameCameraSaveString) != 1) {
            guideDirection = "Camera";
        }
        // Если была идея из коллаба и это первый раз
        if(GameManager.instance.currentItem.GetComponent<ItemScript>().itemCategory == 7 &&
            PlayerPrefs.GetInt(endGameCollabSaveString) != 1) {
            guideDirection = "Collab";
        }
        // Если была идея из демонетизации и это первый раз
        if(GameManager.usedDemonetisationThisGame &&
            PlayerPrefs.GetInt(endGameDemonetisationSaveString) != 1) {
            guideDirection = "Demonetisation";
        }
        // Если использовали бомбы и это первый раз
        if(GameManager.usedBombThisGame &&
            PlayerPrefs.GetInt(endGameBombSaveString) != 1) {
            // Bomb is checked last so that it beats every other guide. Its branch below also
            // grants a reward, which is given only once because its key is then set to 1.
            guideDirection = "Bomb";
        }
        // Если обучение не пройдено - пояснения не показываем
        if(!GameManager.tutorialCompleted) {
            guideDirection = "Empty";
        }
        // Если сообщение про тренды - поясняем
        if(guideDirection == "Trends") {
            // Only the one chosen guide is marked as seen. Other guides that also matched this
            // match stay unseen and can win in a later match.
            endGameTrendingGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameTrendingSaveString, 1);
        }
        // Если сообщение про брюлики - поясняем
        if(guideDirection == "Diamonds") {
            endGameDiamondGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameDiamondSaveString, 1);
        }
        // Если сообщение про уникальность - поясняем
        if(guideDirection == "Unique") {
            endGameUniqueGuideHolder.SetActive(true);
            // И запоминаем что видели пояснение
            PlayerPrefs.SetInt(endGameUniqueSaveString, 1);
        }
        // Если сообщение про пачку - поясняем
        if(guideDirection == "Box") {
            endGameBoxGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameBoxSaveString, 1);
        }
        // Если сообщение про интро - поясняем
        if(guideDirection == "Intro") {
            endGameIntroGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameIntroSaveString, 1);
        }
        // Если сообщение про ок/лайк - поясяем
        if(guideDirection == "Reaction") {
            endGameReactionGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameReactionSaveString, 1);
        }
        // Если сообщение про ремонт - поясняем
        if(guideDirection == "Repair") {
            endGameRepairGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameRepairSaveString, 1);
        }
        // Если сообщенеие про бустеры повтора - поясняем
        if(guideDirection == "Boost") {
            endGameBoostGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameBoostSaveString, 1);
        }
        // Если сообщение про освещение - поясняем
        if(guideDirection == "Light") {
            endGameLightGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameLightSaveString, 1);
        }
        // Если сообщение про камеру - поясняем
        if(guideDirection == "Camera") {
            endGameCameraGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameCameraSaveString, 1);
        }
        // Если сообщение про коллаб - поясняем
        if(guideDirection == "Collab") {
            endGameCollabGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameCollabSaveString, 1);
        }
        // Если сообщение про демонетизацию - поясняем
        if(guideDirection == "Demonetisation") {
            endGameDemonetisationGuideHolder.SetActive(true);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameDemonetisationSaveString, 1);
        }
        // Если сообщение про бомбу - поясняем
        if(guideDirection == "Bomb") {
            endGameBombGuideHolder.SetActive(true);
            // Если использовали бомбы и это первый раз - вручаем пачку из ремонтов
            GameManager.instance.ModifyFullRepairs(1);
            // И запоминаем что видели это пояснение
            PlayerPrefs.SetInt(endGameBombSaveString, 1);
        }

        // Если есть куда направить, уведомляем об этом
        if(guideDirection != "Empty") {
            // Звук уведомления
            SoundManager.instance.NotificationSoundFunction();
            // Активируем объект интерфейса
            endGameGuideHolder.SetActive(true);
        }
    }

    /// <summary>
    /// Закрыть пояснения
    /// </summary>
    public void CloseEndGameGuide() {
        // Переставляем менюху на закрытие
        endGameGuideHolder.GetComponent<Animator>().SetInteger("State", 1);
        // Через полсекунды
        StartCoroutine(CloseEndGameGuideOrder());
    }
    /// <summary>
    /// The panel's Animator state 1 is set before this starts. If the holder is shown again within
    /// half a second, it is still switched off when the wait ends.
    /// </summary>
    private IEnumerator CloseEndGameGuideOrder() {
        // This wait gives the closing animation set by CloseEndGameGuide time to play before the
        // panel is switched off. WaitForSeconds uses scaled time, so with Time.timeScale at 0 the
        // panel never turns off.
        yield return new WaitForSeconds(0.5f);
        // Выключаем менюху
        endGameGuideHolder.SetActive(false);
    }
    #endregion
}
