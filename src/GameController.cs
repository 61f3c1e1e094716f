/*
 * Runs one round of a wheel-and-phrase guessing game, for either one player or several, on a
 * single scene. Awake looks up the scene objects by name, and Start subscribes to the events
 * raised by the wheel, the phrase board, the letter panel and, for one player, the game manager. A
 * typical turn goes spin, then pick a letter, then spin again or solve, until the phrase is
 * solved. The handlers keep the turn state in shared fields: the value of the last sector, the
 * score, the turn index, and the flag for consonants being exhausted. The button handlers and the
 * panel show/hide helpers then switch the interface between the wheel view, the letter view and
 * the solve view, and raise events for the score and coin displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
    {

        /// <summary>
        /// Mode switch read from the inspector: 1 runs the solo branches, and any larger value runs
        /// the multiplayer branches. The real player count for multiplayer comes from
        /// numberPlayers.
        /// </summary>
        [SerializeField] private int numPlayers; //свойства игры 1-сольно 2(и более)+
        [SerializeField] private AudioClip clipNoLetter; //звук отсутствия буквы
        [SerializeField] private AudioClip clipCash; //звук покупки/списания денег за респин
        
        private GameObject PanelLetter; //панель букв
        private GameObject Wheel; //рулетка
        private GameObject Pointerwheel; //указатель на рулетку
        private GameObject TriangleWheel; //треугольник для рулетки
        private GameObject LettersManager; //LettersManager

        private GameObject CanvasPanels; //холст панелей
        private GameObject CanvasInterface; //холст интерфейса
        private GameObject CanvasLetters; //холст букв
        private GameObject MessageBoard; //доска сообщений
        
        /// <summary>
        /// Solo score for the round. It is also raised by points reported through the GameManager's
        /// OnPointsAdded event.
        /// </summary>
        private int roundPoints; //очки в раунде для 1 игрока
        /// <summary>
        /// One score per player, indexed by currentTurn. It is only allocated in multiplayer, in
        /// Start.
        /// </summary>
        private int[] multiPoints; //массив очков для матча для 2 и более игроков
        /// <summary>
        /// Read from the saved multiplayer game state in Start. Turn rotation takes it as the
        /// modulus.
        /// </summary>
        private int numberPlayers; //количество игроков
        /// <summary>
        /// Advances as (currentTurn + 1) % numberPlayers. With 3 players it cycles 0, 1, 2, 0.
        /// </summary>
        private int currentTurn; //текущий ход
        private int currentPoints; //текущее количество очков (используется когда бах и стоп рулетки дают 0 и 2 очка
        /// <summary>
        /// Solo score as it stood before a bankrupt sector. A respin restores it.
        /// </summary>
        private int lastPoints; //сохранённые очки на время кручения барабана (0)
        private bool isConsonantEnding = false; //флаг указывающий на то, что надо писать слово с согласной
        private bool gameEnding = false; //флаг указывающий на конец игры
        
        private GameObject DialogVowel; //модальное окно
        private GameObject DialogInterface; //панель модального окна

        /// <summary>
        /// Vowel held while the purchase dialog is open, then passed to the letter panel if it is
        /// bought with coins.
        /// </summary>
        private Letter lastVowel; //последний кликнутый гласный для покупки
        /// <summary>
        /// Set only by a coin purchase, so the next vowel result skips the 300-point charge. It is
        /// cleared again when that vowel is reported.
        /// </summary>
        private bool isBuyedVowel = false; //используются ли монеты (1 - да, 0 - нет)
        private bool consonantEnabled = true; //возможность доступа к согласным буквам
        
        /// <summary>
        /// Respins and hints each stop being enabled once their used count reaches the limit, 2 for
        /// each here.
        /// </summary>
        private int respinUsed = 0;
        private int numberOfRespins = 2;
        private int hintUsed = 0;
        private int numberOfHints = 2;

        private FadingDialog FadingDialog; //класс определяющий появление модального вложенного окна
        private bool isVowelDialogOpen = false; //флаг определяющий открытое модальное окно
        private GameObject CoinsEmptyText;
        
        private GameServicesImpl GameServicesImpl;

        public event Action<int> OnPointsChange; //событие для изменения очков в игре
        public event Action OnPointsChangeBack; //событие для возврата очков в игре
        public event Action OnTurnChange; //событие для передачи хода в игре
        public event Action OnBankrute; //событие для банкрота
        public event Action<int> OnGameSolved; //событие для конца игры
        public event Action<int> OnCoinsChange; //событие для добавления монет
        public event Action OnShopOpen; //событие для покупки в магазине
        
        public event Action OnDialogVowelOpen; //событие при открытии окна
        public event Action OnDialogVowelClose; //событие при закрытии окна

        /// <summary>
        /// Looks up scene objects by exact name, so renaming any of them in the scene breaks these
        /// lookups. The dialog panel is taken as the first child of DialogInterface.
        /// </summary>
        private void Awake()
        {
            //контроллер на одной сцене для 1-го и 2-х+ игроков
            CanvasPanels = GameObject.Find("CanvasPanels");
            CanvasInterface = GameObject.Find("CanvasInterface");
            CanvasLetters = GameObject.Find("CanvasLetters");
            PanelLetter = GameObject.Find("PanelLetter");
            Wheel = GameObject.Find("Wheel");
            Pointerwheel = GameObject.Find("Pointerwheel");
            TriangleWheel = GameObject.Find("Trianglewheel");
            MessageBoard = GameObject.Find("MessageBoard");
            FadingDialog = UnityEngine.Object.FindObjectOfType<FadingDialog>();
            DialogInterface = GameObject.Find("DialogInterface");
            DialogVowel = DialogInterface.transform.GetChild(0).gameObject;
            GameServicesImpl = UnityEngine.Object.FindObjectOfType<GameServicesImpl>();
            // The coins-empty notice is only looked up in solo mode.
            if (numPlayers == 1)
            {
                CoinsEmptyText = CanvasInterface.gameObject.transform.Find("CoinsEmptyText").gameObject;
            }
        }
        
        /// <summary>
        /// CheckMultiParameters must run before the array is allocated, because it supplies the
        /// array's length.
        /// </summary>
        private void Start()
        {
            if (numPlayers > 1)
            {
                CheckMultiParameters(); //проверка параметров для 2-х+ игроков
                multiPoints = new int[numberPlayers];
            }

            // Each subscription finds its component again with FindObjectOfType, so each of these
            // components must exist in the scene when Start runs.
            FindObjectOfType<Wheel>().OnWheelSpined += Handle_OnWheelSpined;
            FindObjectOfType<Wheel>().OnStartSpinning += Handle_OnStartSpinning;
            FindObjectOfType<PhraseBoard>().OnLettersFound += Handle_OnLettersFound;
            FindObjectOfType<PhraseBoard>().OnPhraseSolved += Handle_OnPhraseSolved;
            FindObjectOfType<PhraseBoard>().OnConsonantEnd += Handle_OnConsonantEnd;
            FindObjectOfType<LettersManager>().OnTryBuyingVowel += Handle_OnTryBuyingVowel;
            
            if (numPlayers == 1)
            {
                FindObjectOfType<GameManager>().OnPointsAdded += Handle_OnPointsAdded;
            }
            
            // Play opens on the wheel view, with the letter panel and its buttons hidden.
            HideLettersPanel();
            ShowWheel();
        }

        /// <summary>
        /// Escape closes the vowel purchase dialog, but only while it is open.
        /// </summary>
        private void Update()
        {
            //закрытие окна покупки по кнопке Escape
            if (Input.GetKeyDown(KeyCode.Escape)  && isVowelDialogOpen)
            {
                ExitDialogBuyVowel();
            }
        }

        /// <summary>
        /// Plays the show animation on the wheel, its pointer and its triangle, and re-arms
        /// spinning. HideWheel only plays the hide animation and does not disable spinning.
        /// </summary>
        public void ShowWheel()
        {
            Wheel.GetComponent<Animator>().SetBool("isHidden", false);
            Pointerwheel.GetComponent<Animator>().SetBool("isHidden", false);
            TriangleWheel.GetComponent<Animator>().SetBool("isHidden", false);
            Wheel.GetComponent<Wheel>().EnableSpiningWheel();
        }

        public void HideWheel()
        {
            Wheel.GetComponent<Animator>().SetBool("isHidden", true);
            Pointerwheel.GetComponent<Animator>().SetBool("isHidden", true);
            TriangleWheel.GetComponent<Animator>().SetBool("isHidden", true);
        }

        private void Handle_OnPointsAdded(int points)
        {
            roundPoints += points;
        }
        
        /// <summary>
        /// Receives the sector value when the wheel stops. The value 0 means bankrupt and 2 means
        /// stop. Any other value is a score multiplier or a surprise, and it opens the letter
        /// selection.
        /// </summary>
        private void Handle_OnWheelSpined(int point)
        {
            if (point == 0) //если рулетка показала банкрот
            {
                GameServicesImpl.BankruptAchiev();
                if (HelperFunction.isSoundOn())
                {
                    AudioSource.PlayClipAtPoint(clipNoLetter, Camera.main.transform.position);
                }
                MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("BankLost");
                // In solo mode, a bankrupt shows the respin button while respins remain, and it
                // blinks for 3 seconds.
                if (numPlayers == 1)
                {
                    if (respinUsed < numberOfRespins)
                    {
                        CanvasInterface.transform.Find("RespinButton").gameObject.SetActive(true);
                    }
                    SetEnabledRespinButton(true);
                }
                    
                
                // currentPoints becomes 0, which is how RespinButtonClick recognises a bankrupt.
                // lastPoints saves the solo score before it is cleared. For example, 700 points is
                // saved and then reset to 0.
                currentPoints = point;
                lastPoints = roundPoints;
                if (numPlayers == 1)
                {
                    roundPoints = 0;
                    if (respinUsed < numberOfRespins)
                    {
                        StartCoroutine(Blink(3f));
                    }
                } else {
                    // In multiplayer only the current player's score is zeroed, before the turn
                    // passes on.
                    multiPoints[currentTurn] = 0;
                }
                OnPointsChange.Invoke(0); //банкрот в игре
                Wheel.GetComponent<Wheel>().EnableSpiningWheel();
                if (numPlayers > 1)
                {
                    currentTurn = (currentTurn + 1) % numberPlayers;
                    OnBankrute.Invoke();
                }
            }
            else if (point == 2) //если рулетка показала стоп 
            {
                MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("StopWheel"); 
                // A stop sector keeps the score and re-arms the wheel. Only multiplayer passes the
                // turn; a solo player simply spins again.
                currentPoints = point;
                OnPointsChange.Invoke(2); 
                Wheel.GetComponent<Wheel>().EnableSpiningWheel();
                if (numPlayers > 1)
                {
                    if (HelperFunction.isSoundOn())
                    {
                        AudioSource.PlayClipAtPoint(clipNoLetter, Camera.main.transform.position);
                    }
                    currentTurn = (currentTurn + 1) % numberPlayers;
                    OnTurnChange.Invoke(); //если два и более игроков, то переходим к 2-му игроку
                }
                
            }
            else 
            {
                // Regular sector: the wheel and spin button are switched off while a letter is
                // picked. In solo mode the hint becomes available and the respin is locked.
                HideWheel();
                SetEnabledSpinButton(false);
                if (numPlayers == 1)
                {
                    SetEnabledHintButton(true);
                    SetEnabledRespinButton(false);
                }
                currentPoints = point;
                // The value 1 shows the surprise-name message, 5 or 10 shows a coins message, and
                // any other value is shown as the multiplier itself.
                if (point == 1)
                {
                    MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("SurpriseName");
                } else if (point == 5 || point == 10)
                {
                    MessageBoard.GetComponentInChildren<Text>().text = point.ToString() + " " + Localize.GetLocalizedString("SurpriseCoins");
                }
                else
                {
                    MessageBoard.GetComponentInChildren<Text>().text = point.ToString();
                }
                
                ShowLettersPanel(); 
                // Type 1 puts the letter panel into single-letter guessing, as opposed to type 2,
                // which is used for solving the whole phrase.
                PanelLetter.GetComponent<LettersManager>().SetTypeOfSolve(1);
                PanelLetter.GetComponent<LettersManager>().ClickedEnabled();
                consonantEnabled = true;
                // Once the phrase has no consonants left, multiplayer locks the consonants. In
                // both modes vowel clicks are then allowed.
                if (isConsonantEnding && numPlayers > 1)
                {
                    consonantEnabled = false;
                    PanelLetter.GetComponent<LettersManager>().ConsonantEnabled(consonantEnabled);
                    MessageBoard.GetComponentInChildren<Text>().text = " " + Localize.GetLocalizedString("ConsonantEnd"); 
                }
                else
                {
                    PanelLetter.GetComponent<LettersManager>().ConsonantEnabled(consonantEnabled);
                }
                // Vowel clicks are locked by default after a spin and only unlocked when
                // consonants are exhausted. CheckCanBuyVowel then enables or disables the vowels
                // by score.
                PanelLetter.GetComponent<LettersManager>().VovelClickedEnabled(false);
                if (isConsonantEnding)
                {
                    PanelLetter.GetComponent<LettersManager>().VovelClickedEnabled(true);
                }
                CheckCanBuyVowel();
            }
        }
        private void Handle_OnStartSpinning()
        {
            if (numPlayers == 1)
            {
                SetEnabledRespinButton(false);
            }
        }

        /// <summary>
        /// Called by the phrase board after a letter pick, with the number of matches. After any
        /// pick, vowel clicks open up and consonants are marked as used for this spin;
        /// CancelSolveButtonClick later reapplies that state.
        /// </summary>
        private void Handle_OnLettersFound(int letterFound, bool isVowel, string letter)
        {
            PanelLetter.GetComponent<LettersManager>().VovelClickedEnabled(true);
            consonantEnabled = false;

            // A vowel not bought with coins costs 300 points from the current score. For example,
            // 450 drops to 150.
            if (isVowel && !isBuyedVowel) //если кликнул гласную покупную
            {
                if (numPlayers == 1)
                {
                    roundPoints -= 300;
                }
                else
                {
                    multiPoints[currentTurn] -= 300;
                }
                OnPointsChange.Invoke(-300);
                isBuyedVowel = false;
            }
            else if (isVowel && isBuyedVowel)
            {
                isBuyedVowel = false;
            }
            
            // A matched consonant scores matches times the sector value. For example, 3 matches on
            // a 100 sector add 300 points.
            if (letterFound > 0 && !isVowel) //если найдена согласная буква
            {
                if (numPlayers == 1)
                {
                    roundPoints += letterFound * currentPoints;
                }
                else
                {
                    multiPoints[currentTurn] += letterFound * currentPoints;
                }

                // For the surprise sectors 1, 5 and 10, the points event gets the sector value
                // alone, while the stored score still adds matches times the value. For example, 2
                // matches on a 5 sector store +10 but report 5.
                if (currentPoints == 1 || currentPoints == 5 || currentPoints == 10) //для сюрприза
                {
                    OnPointsChange.Invoke(currentPoints);
                }
                else
                {
                    OnPointsChange.Invoke(letterFound * currentPoints); //обновляем очки игры с учётом найденных букв
                }
                MessageBoard.GetComponentInChildren<Text>().text = "'" + letter + "' " + "x" + letterFound; 
            }

            if (letterFound > 0 && isVowel)
            {
                MessageBoard.GetComponentInChildren<Text>().text = "'" + letter + "' " + "x" + letterFound; 
            }

            // Any match lets the player spin again, or pick again in letter mode. It also locks
            // the solo hint and respin.
            if (letterFound > 0)
            {
                SetEnabledSpinButton(true);
                if (numPlayers == 1)
                {
                    SetEnabledHintButton(false);
                    SetEnabledRespinButton(false);
                }
                PanelLetter.GetComponent<LettersManager>().SetTypeOfSolve(1);
                PanelLetter.GetComponent<LettersManager>().ClickedEnabled();
            }
            else //если ничего не атгадал
            {
                if (HelperFunction.isSoundOn())
                {
                    AudioSource.PlayClipAtPoint(clipNoLetter, Camera.main.transform.position);
                }
                // On a miss, multiplayer, or solo play with consonants still left, returns to the
                // wheel. Solo play with consonants exhausted is forced straight into solve mode.
                if (!isConsonantEnding || numPlayers > 1)
                {
                    SpinWheelButton();
                    MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("LetterError") + " '" +letter +"'"; 
                }
                else if (numPlayers == 1) //если согласные закончились
                {
                    SolveButtonClick(); 
                    PanelLetter.GetComponent<LettersManager>().ClickedEnabled(); 
                    MessageBoard.GetComponentInChildren<Text>().text = " " + Localize.GetLocalizedString("AnswerNow");
                }
                // In multiplayer a miss always passes the turn.
                if (numPlayers > 1)
                {
                    currentTurn = (currentTurn + 1) % numberPlayers;
                    OnTurnChange.Invoke(); //если два и более игроков, то переходим к 2-му игроку
                }
            }
            
            // Re-evaluated after every pick, because a vowel charge or a consonant score may cross
            // the 300 threshold.
            CheckCanBuyVowel();
        }

        /// <summary>
        /// Raised by the phrase board when no consonants remain. The flag stays set, and the
        /// message and the spin lock only apply while the game has not ended.
        /// </summary>
        private void Handle_OnConsonantEnd()
        {
            isConsonantEnding = true;
            if (isConsonantEnding && !gameEnding)
            {
                MessageBoard.GetComponentInChildren<Text>().text += " " + Localize.GetLocalizedString("ConsonantEnd"); 
                SetEnabledSpinButton(false);
            }
        }

        /// <summary>
        /// The type 0 means a wrong answer. Types 1 and 2 are both solved and are passed on as-is
        /// to OnGameSolved; they differ only in which panel is hidden.
        /// </summary>
        private void Handle_OnPhraseSolved(int type)
        {
            if (type == 0) //если ошибся 
            {
                MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("AnswerError");
                // A wrong answer returns to the wheel unless a solo player has no consonants left,
                // in which case solve mode is reopened.
                if (!isConsonantEnding || numPlayers > 1)
                {
                    HideLettersSolvePanel();
                    ShowWheel();
                    
                } 
                else if (numPlayers == 1) //если согласные закончились
                {
                    MessageBoard.GetComponentInChildren<Text>().text += " " + Localize.GetLocalizedString("ConsonantEnd");
                    SolveButtonClick();
                }
                if (numPlayers > 1)
                {
                    currentTurn = (currentTurn + 1) % numberPlayers;
                    OnTurnChange.Invoke(); //если два и более игроков, то переходим к 2-му игроку
                }
            }
            else if (type == 1) //если угадал
            {
                gameEnding = true;
                OnGameSolved.Invoke(1); //игра закончилась
                MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("WinText");
                HideLettersPanel();
            }
            else if (type == 2) //если угадал
            {
                gameEnding = true;
                OnGameSolved.Invoke(2); //игра закончилась
                MessageBoard.GetComponentInChildren<Text>().text = Localize.GetLocalizedString("WinText");
                HideLettersSolvePanel();
            }
        }

        /// <summary>
        /// Gives up the turn in multiplayer: returns to the wheel and advances currentTurn using
        /// numberPlayers.
        /// </summary>
        public void PassButton()
        {
            HideLettersPanel();
            ShowWheel();
            currentTurn = (currentTurn + 1) % numberPlayers;
            OnTurnChange.Invoke(); //если два и более игроков, то переходим к 2-му игроку
        }

        public void SpinWheelButton()
        {
            HideLettersPanel();
            ShowWheel();
        }

        /// <summary>
        /// Switches the letter panel into phrase-solving mode, type 2. Consonants are re-enabled
        /// for typing only while consonants remain in the phrase.
        /// </summary>
        public void SolveButtonClick()
        {
            HideLettersPanel();
            ShowLettersSolvePanel(); 
            if (!isConsonantEnding)
            {
                PanelLetter.GetComponent<LettersManager>().ConsonantEnabled(true);
            }
            PanelLetter.GetComponent<LettersManager>().SetTypeOfSolve(2); //угадывает
        }

        /// <summary>
        /// Cancels the partial answer and returns to letter picking. It restores the consonant
        /// state saved in consonantEnabled.
        /// </summary>
        public void CancelSolveButtonClick()
        {
            PanelLetter.GetComponent<LettersManager>().CancelSolvingPhrase();
            HideLettersSolvePanel();
            ShowLettersPanel();
            PanelLetter.GetComponent<LettersManager>().SetTypeOfSolve(1);
            PanelLetter.GetComponent<LettersManager>().ConsonantEnabled(consonantEnabled); 
        }

        /// <summary>
        /// Opens the coin-purchase dialog for a clicked vowel. It fades the dialog in over 0.5
        /// seconds and dims this object's CanvasGroup to half opacity and non-interactive until
        /// ExitDialogBuyVowel restores them.
        /// </summary>
        private void Handle_OnTryBuyingVowel(Letter l)
        {
            lastVowel = l;
            DialogVowel.SetActive(true);
            OnDialogVowelOpen.Invoke();
            isVowelDialogOpen = true;
            StartCoroutine(FadingDialog.FadeCanvas(DialogVowel.gameObject.GetComponent<CanvasGroup>(), 0f, 1f, 0.5f)); 
            gameObject.GetComponent<CanvasGroup>().alpha = 0.5f; 
            gameObject.GetComponent<CanvasGroup>().interactable = false; 
        }

        /// <summary>
        /// Costs 10 coins. Without enough coins the dialog closes and a notice is shown for 2
        /// seconds. Otherwise the vowel is revealed through the letter panel and flagged as
        /// coin-bought, so the 300-point charge is skipped when the result arrives.
        /// </summary>
        public void BuyVowelUsingCoins()
        {
            if (!HaveCoins(10))
            {
                ExitDialogBuyVowel();
                CoinsEmptyText.SetActive(true);
                Invoke("HideCoinsEmptyText", 2f);
                return;
            }

            isBuyedVowel = true;
            PanelLetter.GetComponent<LettersManager>().BuyVowelWithCoins(lastVowel);
            ExitDialogBuyVowel();
            OnCoinsChange.Invoke(-10); //монеты потратились на покупку вокала
        }

        public void ExitDialogBuyVowel()
        {
            DialogVowel.SetActive(false);
            isVowelDialogOpen = false;
            OnDialogVowelClose.Invoke();
            StartCoroutine(FadingDialog.FadeCanvas(DialogVowel.GetComponent<CanvasGroup>(), 1f, 0f, 0.5f));
            gameObject.GetComponent<CanvasGroup>().alpha = 1f;
            gameObject.GetComponent<CanvasGroup>().interactable = true;
        }

        /// <summary>
        /// Enables vowels once the score reaches 300. With exactly two players the current player's
        /// entry is read; otherwise the solo roundPoints is read.
        /// </summary>
        private void CheckCanBuyVowel()
        {
            int points = roundPoints;
            if (numPlayers == 2)
            {
                points = multiPoints[currentTurn];
            }
            if (points >= 300)
            {
                PanelLetter.GetComponent<LettersManager>().VowelEnabled(true);
            }
            else
            {
                PanelLetter.GetComponent<LettersManager>().VowelEnabled(false);
            }
        }

        /// <summary>
        /// Costs 10 coins. After a bankrupt it restores the saved score, for example from 0 back to
        /// 700, and plays the cash sound only if the saved score was not zero. Every successful
        /// respin counts towards the limit of 2.
        /// </summary>
        public void RespinButtonClick()
        {
            if (!HaveCoins(10))
            {
                CoinsEmptyText.SetActive(true);
                Invoke("HideCoinsEmptyText", 2f);
                return;
            }
            SpinWheelButton();
            if (currentPoints == 0)
            {
                if (lastPoints != 0)
                {
                    if (HelperFunction.isSoundOn())
                    {
                        AudioSource.PlayClipAtPoint(clipCash, Camera.main.transform.position);
                    }
                }
                roundPoints = lastPoints;
                OnPointsChangeBack.Invoke(); //рулетка показала 0. Возвращаем очки и отдаём ход
            }

            OnCoinsChange.Invoke(-10); //монеты потратились на покупку
            ++respinUsed;
        }

        /// <summary>
        /// Toggles the respin button's alpha between 0 and 1 every half second. Each step adds 0.5
        /// to the timer, so a waitTime of 3 gives 6 toggles.
        /// </summary>
        private IEnumerator Blink(float waitTime)
        {
            float timer = 0f;
            Image buttonImage = CanvasInterface.transform.Find("RespinButton").GetComponent<Image>();
            while (timer < waitTime)
            {
                // Only an alpha that prints exactly as "0" or "1" is matched.
                switch (buttonImage.color.a.ToString())
                {
                    case "0":
                        buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 1);
                        yield return new WaitForSeconds(0.5f);
                        break;
                    case "1":
                        buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 0);
                        yield return new WaitForSeconds(0.5f);
                        break;
                }
                timer += 0.5f;
            }
        }

        private void CheckMultiParameters()
        {
            // Player count of the last saved multiplayer game.
            numberPlayers = GameState.Instance.State.LastMultiGame.numOfPlayers;
        }

       
        /// <summary>
        /// Reads the spendable coins from a Statistic built over the current game state, so the
        /// balance is re-read on every call.
        /// </summary>
        private bool HaveCoins(int coins)
        {
            if (new Statistic(GameState.Instance.State).CoinsToSpend >= coins)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Costs 10 coins and asks the letter panel to reveal a consonant. It counts towards the
        /// limit of 2 hints and reports the hint achievement.
        /// </summary>
        public void HintButtonClick()
        {
            if (!HaveCoins(10))
            {
                CoinsEmptyText.SetActive(true);
                Invoke("HideCoinsEmptyText", 2f);
                return;
            }
            PanelLetter.GetComponent<LettersManager>().FindConsonantHint();
            OnCoinsChange.Invoke(-10); //монеты потратились на покупку подсказки
            ++hintUsed;
            GameServicesImpl.HintAchiev();
        }

        /// <summary>
        /// Multiplayer keeps its buttons under ButtonPanel, while solo places them directly on the
        /// interface canvas. The lookup path has to match the mode.
        /// </summary>
        private void SetEnabledSpinButton(bool enabl)
        {
            if (numPlayers > 1)
            {
                CanvasInterface.transform.Find("ButtonPanel").transform.Find("SpinButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
            else
            {
                CanvasInterface.transform.Find("SpinButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
        }

        private void SetEnabledPassButton(bool enabl)
        {
            CanvasInterface.transform.Find("ButtonPanel").transform.Find("PassButton").gameObject.GetComponent<Button>().interactable = enabl; 
        }

        /// <summary>
        /// Once the respin limit is reached, the button stays non-interactive whatever value is
        /// passed.
        /// </summary>
        private void SetEnabledRespinButton(bool enabl)
        {
            if (respinUsed >= numberOfRespins)
            {
                CanvasInterface.transform.Find("RespinButton").gameObject.GetComponent<Button>().interactable = false; 
            }
            else
            {
                CanvasInterface.transform.Find("RespinButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
        }

        private void SetEnabledSolveButton(bool enabl)
        {
            if (numPlayers > 1)
            {
                CanvasInterface.transform.Find("ButtonPanel").transform.Find("SolveButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
            else
            {
                CanvasInterface.transform.Find("SolveButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
        }

        /// <summary>
        /// Once the hint limit is reached, the button stays non-interactive whatever value is
        /// passed.
        /// </summary>
        private void SetEnabledHintButton(bool enabl)
        {
            if (hintUsed >= numberOfHints)
            {
                CanvasInterface.transform.Find("HintButton").gameObject.GetComponent<Button>().interactable = false; 
            }
            else
            {
                CanvasInterface.transform.Find("HintButton").gameObject.GetComponent<Button>().interactable = enabl; 
            }
        }

        private void SetEnabledCancelSolveButton(bool enabl)
        {
            CanvasInterface.transform.Find("CancelSolveButton").gameObject.GetComponent<Button>().interactable = enabl; 
        }

        /// <summary>
        /// Hides the letter panel and the buttons that go with it. In solo mode the respin and hint
        /// buttons are hidden as well.
        /// </summary>
        private void HideLettersPanel()
        {
            CanvasLetters.transform.Find("PanelLetter").gameObject.SetActive(false);
            if (numPlayers > 1)
            {
                CanvasInterface.transform.Find("ButtonPanel").gameObject.SetActive(false); 
            }
            else
            {
                CanvasInterface.transform.Find("SolveButton").gameObject.SetActive(false);
                CanvasInterface.transform.Find("SpinButton").gameObject.SetActive(false);
            }
            
            if (numPlayers == 1)
            {
                CanvasInterface.transform.Find("RespinButton").gameObject.SetActive(false);
                CanvasInterface.transform.Find("HintButton").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the letter panel and the three solve-mode buttons: confirm, cancel and back.
        /// </summary>
        private void HideLettersSolvePanel()
        {
            CanvasLetters.transform.Find("PanelLetter").gameObject.SetActive(false);
            CanvasInterface.transform.Find("YesSolveButton").gameObject.SetActive(false);
            CanvasInterface.transform.Find("CancelSolveButton").gameObject.SetActive(false);
            CanvasInterface.transform.Find("BackSolveButton").gameObject.SetActive(false);
        }

        /// <summary>
        /// In solo mode the respin button is kept hidden during letter picking. The hint is
        /// disabled once consonants are exhausted.
        /// </summary>
        private void ShowLettersPanel()
        {
            CanvasLetters.transform.Find("PanelLetter").gameObject.SetActive(true); 
            if (numPlayers == 1)
            {
                CanvasInterface.transform.Find("HintButton").gameObject.SetActive(true);
                CanvasInterface.transform.Find("RespinButton").gameObject.SetActive(false);
                if (isConsonantEnding)
                {
                    SetEnabledHintButton(false); 
                }
                if (isConsonantEnding)
                {
                    SetEnabledRespinButton(false); 
                }
            }
            
            if (numPlayers > 1)
            {
                CanvasInterface.transform.Find("ButtonPanel").gameObject.SetActive(true); 
            }
            else
            {
                CanvasInterface.transform.Find("SolveButton").gameObject.SetActive(true);
                CanvasInterface.transform.Find("SpinButton").gameObject.SetActive(true);
            }
        }

        private void ShowLettersSolvePanel()
        {
            CanvasLetters.transform.Find("PanelLetter").gameObject.SetActive(true); 
            CanvasInterface.transform.Find("YesSolveButton").gameObject.SetActive(true);
            CanvasInterface.transform.Find("CancelSolveButton").gameObject.SetActive(true);
            CanvasInterface.transform.Find("BackSolveButton").gameObject.SetActive(true);
        }
        
        /// <summary>
        /// Called by name through Invoke two seconds after a failed coin purchase.
        /// </summary>
        public void HideCoinsEmptyText()
        {
            CoinsEmptyText.SetActive(false);
        }
    }
