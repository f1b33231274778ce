using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class ExtraMoneyPoint : MonoBehaviour
{ 
    private GameArcadeManager gam;

    public GameObject GameAM;
    public GameObject waypointPRF;

    public GameObject ExMoneyPoint;

    public GameObject[] ExMoneySpawns;

    public GameObject zeropos;

    public UILabel ExMoneyRezult;
    public UILabel ExMoneyPrank;
    public UILabel EXMoneyPlus;
    /// <summary>
    /// Obscured types keep the value encoded in memory. The timer starts at 12 s, and each spawn
    /// block resets it.
    /// </summary>
    ObscuredFloat ExMoneyTimer = 12; //Таймер жизни денежки
    bool ExMoneyTimerStarted;   //Проверка, что таймер сработал
    public UILabel EXMTimer;    //График таймера (сделано временно)
    public GameObject ExMoneyUI; //Окно таймера
    private bool zerotime;      //Помогает сделать проверку на первое обнуление таймера
    

    ObscuredInt EXMRezult;      //Сколько денег получено
    ObscuredInt exmCount;       //Сколько денег дается за это (сделано для коэффицентов)
    ObscuredInt exmCoef;        //Коэффицент

    private bool fstspawned;    //Котролирует, был ли заспавнен 1 раз
    private bool sctspawned;    //Котролирует, был ли заспавнен 2 раз
    private bool thtspawned;    //Котролирует, был ли заспавнен 3 раз
    private bool frtspawned;    //Котролирует, был ли заспавнен 4 раз
    private bool fvtspawned;    //Котролирует, был ли заспавнен 5 раз

    int fstspawn;               //Случайное число, при котором заспавнится 1 монетка (нужно для акселеляции)
    int sctspawn;               //Случайное число, при котором заспавнится 2 монетка (нужно для акселеляции)
    int thtspawn;               //Случайное число, при котором заспавнится 3 монетка (нужно для акселеляции)
    int frtspawn;               //Случайное число, при котором заспавнится 4 монетка (нужно для акселеляции)
    int fvtspawn;               //Случайное число, при котором заспавнится 5 монетка (нужно для акселеляции)

    //Указатели на монетки
    public GameObject waypoint1;
    public GameObject waypoint2;
    public GameObject waypoint3;
    public GameObject waypoint4;
    public GameObject waypoint5;


    // Use this for initialization
    void Start()
    {
        ExMoneyPoint.transform.position = zeropos.transform.position;
        gam = GameAM.GetComponent<GameArcadeManager>();

        // Random.Range with int arguments excludes the upper bound, so this draws 2..9, the next
        // 19..27, then 39..44, 60..69 and 81..89. The bands never overlap, so the five coins
        // always come in order.
        fstspawn = UnityEngine.Random.Range(2, 10); // Определение целочисленного случайного числа при первой монетке
        Debug.Log(fstspawn);

        sctspawn = UnityEngine.Random.Range(19, 28); // Определение целочисленного случайного числа при второй монетке
        Debug.Log(sctspawn);

        thtspawn = UnityEngine.Random.Range(39, 45); // Определение целочисленного случайного числа при третьей монетке
        Debug.Log(thtspawn);

        frtspawn = UnityEngine.Random.Range(60, 70); // Определение целочисленного случайного числа при четвертой монетке
        Debug.Log(frtspawn);

        fvtspawn = UnityEngine.Random.Range(81, 90); // Определение целочисленного случайного числа при пятой монетке
        Debug.Log(fvtspawn);
    }

    // Update is called once per frame
    void Update()
    {
        ExMoneyRezult.text = "" + EXMRezult; //Вывод результата в UI

        if (ExMoneyTimerStarted == true) //Проверка на сработку таймера
        {    
           
            if (ExMoneyTimer > 0) //Валидация таймера, если таймер положительный    
            {              
                // Re-enabled every frame while time remains, so the window stays open for the
                // whole countdown.
                ExMoneyUI.SetActive(true); //Включение UI при срабатке таймера  
                
                ExMoneyTimer -= Time.deltaTime; //Работа таймера

                // Example: 7.4 s gives minutes 0 and seconds 7, shown as "0:07". The full 12 s
                // shows as "0:12".
                int minutes = Mathf.FloorToInt(ExMoneyTimer / 60F);
                int seconds = Mathf.FloorToInt(ExMoneyTimer - minutes * 60);
              
                string timerd = string.Format("{0:0}:{1:00}", minutes, seconds);//Формат оставщегося времени
                EXMTimer.text = timerd;//Вывод текста таймера на экран

                // The bands share their edges, and later checks overwrite earlier ones. At exactly
                // 5 s the text is Fast2, not Fast1. Below 0.1 s no check matches, so the last
                // warning stays on screen.
                if (ExMoneyTimer >= 5 && ExMoneyTimer <= 8) // Предупредительное сообщения при таймере
                {
                    ExMoneyPrank.text = Localization.Get("Fast1");
                }
                if (ExMoneyTimer >= 3 && ExMoneyTimer <= 5) // Предупредительное сообщения при таймере
                {
                    ExMoneyPrank.text = Localization.Get("Fast2");
                }
                if (ExMoneyTimer >= 1.5 && ExMoneyTimer <= 3) // Предупредительное сообщения при таймере
                {
                    ExMoneyPrank.text = Localization.Get("Fast3");
                }
                if (ExMoneyTimer >= 0.5 && ExMoneyTimer <= 1.5) // Предупредительное сообщения при таймере
                {
                    ExMoneyPrank.text = Localization.Get("Fast4");
                }
                if (ExMoneyTimer >= 0.1f && ExMoneyTimer <= 0.5) // Предупредительное сообщения при таймере
                {
                    ExMoneyPrank.text = Localization.Get("Fast5");
                }

            }
            if (ExMoneyTimer <= 0 && zerotime == false)  //Проверка, чтобы оставить денежку на месте, если таймер обнулился  
            {                                            //Нужно, чтобы сохранить ID монетки   
                ExMoneyUI.SetActive(false);

                // Parks the coin at zeropos once time runs out, so it is no longer on the player's
                // route.
                ExMoneyPoint.transform.position = zeropos.transform.position; //Сдвиг монетки на 0 позицию (для ID)

                ExMoneyTimerStarted = false;

                // Destroys every marker whose flag is set and which still exists: the current coin's,
                // and an earlier one left when this coin came while that one's timer still ran.
                if (fstspawned == true && waypoint1 != null) //Удаление указателя на 1 монетку
                {
                    Destroy(waypoint1);
                }
                if (sctspawned == true && waypoint2 != null) //Удаление указателя на 2 монетку
                {
                    Destroy(waypoint2);
                }
                if (thtspawned == true && waypoint3 != null) //Удаление указателя на 3 монетку
                {
                    Destroy(waypoint3);
                }
                if (frtspawned == true && waypoint4 != null) //Удаление указателя на 4 монетку
                {
                    Destroy(waypoint4);
                }
                if (fvtspawned == true && waypoint5 != null) //Удаление указателя на 5 монетку
                {
                    Destroy(waypoint5);
                }

            }

        }

        // Fires only when pcount equals the drawn number exactly. The flag stops it from firing
        // again while pcount stays on that value.
        if (gam.pcount == fstspawn && fstspawned == false) // Срабатывает один раз при первой ячейки
        {
            
            // The first coin is worth 100 money and +15 coefficient when collected, and later
            // coins are worth more (400 and +40 for the fifth).
            exmCount = 100; //Переменная с количеством монет при сборе
            exmCoef = 15;   //Переменная с количеством коэффицента при сборе

            ExMoneyTimerStarted = true; //Запуск таймера окна при первой точке.

            // Reset before Spawn so every coin gets the full 12 seconds, even if the previous one
            // was still counting.
            ExMoneyTimer = 12; 
            // Spawn runs before the flag below is set, so its marker chain never reaches this
            // coin's marker. The explicit SetActive afterwards is what shows it.
            Spawn();

            fstspawned = true; // Делает переменную правдивой чтобы эта функция работала только 1 раз
            ExMoneyPrank.text = string.Empty;
            waypoint1.SetActive(true); //Вкл указателя на монетку
        }

        if (gam.pcount == sctspawn && sctspawned == false) // Срабатывает один раз при x количество ячеек
        {
            exmCount = 150; //Переменная с количеством монет при сборе
            exmCoef = 20;   //Переменная с количеством коэффицента при сборе

            ExMoneyTimerStarted = true; //Запуск таймера окна при второй точке.

            ExMoneyTimer = 12;
            Spawn();

            sctspawned = true; // Делает переменную правдивой чтобы эта функция работала только 1 раз
            ExMoneyPrank.text = string.Empty;
            waypoint2.SetActive(true); //Вкл указателя на монетку
        }

        if (gam.pcount == thtspawn && thtspawned == false) // Срабатывает один раз при x количество ячеек
        {
            exmCount = 200; //Переменная с количеством монет при сборе
            exmCoef = 25;   //Переменная с количеством коэффицента при сборе

            ExMoneyTimerStarted = true; //Запуск таймера окна при третьей точке.

            ExMoneyTimer = 12;
            Spawn();

            thtspawned = true; // Делает переменную правдивой чтобы эта функция работала только 1 раз
            ExMoneyPrank.text = string.Empty;
            waypoint3.SetActive(true); //Вкл указателя на монетку
        }

        if (gam.pcount == frtspawn && frtspawned == false) // Срабатывает один раз при x количество ячеек
        {
            exmCount = 250; //Переменная с количеством монет при сборе
            exmCoef = 30;   //Переменная с количеством коэффицента при сборе

            ExMoneyTimerStarted = true; //Запуск таймера окна при четвертой точке.

            ExMoneyTimer = 12;
            Spawn();

            frtspawned = true; // Делает переменную правдивой чтобы эта функция работала только 1 раз
            ExMoneyPrank.text = string.Empty;
            waypoint4.SetActive(true); //Вкл указателя на монетку
        }

        if (gam.pcount == fvtspawn && fvtspawned == false) // Срабатывает один раз при x количество ячеек
        {
            exmCount = 400; //Переменная с количеством монет при сборе
            exmCoef = 40;   //Переменная с количеством коэффицента при сборе

            ExMoneyTimerStarted = true; //Запуск таймера окна при пятой точке.

            ExMoneyTimer = 12;
            Spawn();

            fvtspawned = true; // Делает переменную правдивой чтобы эта функция работала только 1 раз
            ExMoneyPrank.text = string.Empty;
            waypoint5.SetActive(true); //Вкл указателя на монетку
        }


    }

    /// <summary>
    /// Any collider entering the trigger counts as a pickup. The reward is whatever the last spawn
    /// block set in exmCount and exmCoef.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //Начисление денег и коэффицента и отображения результата
        EXMoneyPlus.text = "+" + exmCount;

        gam.earnMoney += exmCount;
        gam.mcoef += exmCoef;

        // Running total for this run, shown every frame by the label in Update.
        EXMRezult += exmCount;

        // Moving the coin away right after paying out keeps it from sitting where the player still
        // is.
        ExMoneyPoint.transform.position = zeropos.transform.position; //Передвигает на ID позицию с целью предотвращения багов

        ExMoneyUI.SetActive(false); //Закрывает UI

        ExMoneyTimerStarted = false; // Таймер выключен

        // Same chain as on timeout: every marker still shown is removed with the coin.
        if (fstspawned == true && waypoint1 != null) //Удаление указателя на 1 монетку
        {
            Destroy(waypoint1);
        }
        if (sctspawned == true && waypoint2 != null) //Удаление указателя на 2 монетку
        {
            Destroy(waypoint2);
        }
        if (thtspawned == true && waypoint3 != null) //Удаление указателя на 3 монетку
        {
            Destroy(waypoint3);
        }
        if (frtspawned == true && waypoint4 != null) //Удаление указателя на 4 монетку
        {
            Destroy(waypoint4);
        }
        if (fvtspawned == true && waypoint5 != null) //Удаление указателя на 5 монетку
        {
            Destroy(waypoint5);
        }
    }

    void Spawn() // Спавн денег 
    {
        Debug.Log("Spawned");
        if (fstspawned == true && waypoint1 != null)//Делает указатель на монетку видимым
        {
            waypoint1.SetActive(true);
        }
        else if (sctspawned == true && waypoint2 != null)//Делает указатель на монетку видимым
        {
            waypoint2.SetActive(true);
        }
        else if (thtspawned == true && waypoint3 != null)//Делает указатель на монетку видимым
        {
            waypoint3.SetActive(true);
        }
        else if (frtspawned == true && waypoint4 != null)//Делает указатель на монетку видимым
        {
            waypoint4.SetActive(true);
        }
        else if (fvtspawned == true && waypoint5 != null)//Делает указатель на монетку видимым
        {
            waypoint5.SetActive(true);
        }

        int numberOfItems = ExMoneySpawns.Length;
        // The index is always valid for a non-empty array, because the upper bound is excluded.
        // With no spawn points, Range returns 0 and the indexing below throws.
        int spawnpoint = UnityEngine.Random.Range(0, numberOfItems);
        ExMoneyPoint.transform.position = ExMoneySpawns[spawnpoint].transform.position;
        // Rotation is copied too, so the coin takes the spawn point's orientation.
        ExMoneyPoint.GetComponent<Transform>().rotation = ExMoneySpawns[spawnpoint].GetComponent<Transform>().rotation;
    }
}
