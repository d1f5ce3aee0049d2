/*
 * Builds the level ahead of this object as it climbs: wall pairs, platforms, coins and particle
 * trails. Start lays down the first batch. After that, Update adds 15 wall pairs and 50 platforms
 * each time the object passes another 75 units of height. AddWall records the inner wall edges in
 * pos_left and pos_right, and every other spawner uses them to keep objects between the walls.
 * Each platform batch shrinks the platform size by one.
 */
using UnityEngine;

public class Generator : MonoBehaviour {
	
	public GameObject wall_left;
	public GameObject wall_right;

	public GameObject[] Platforms;
	public GameObject particl;
	public GameObject coin;
	public AnimationCurve[] curves;


	/// <summary>
	/// Prefab indices allowed for larger sizes. Smaller sizes may use any prefab.
	/// </summary>
	int[] presets1;
	int[] presets2;
	
	int currentheight;
	int currentplat;
	int currentsize;
	float currentwall_height;

	/// <summary>
	/// Height that triggers the next batch. It grows by 75 each time.
	/// </summary>
	int generHeight;

	public float pos_left;
	public float pos_right;
	// Use this for initialization
	void Start () {
		presets1 = new int[]{0,1,4};
		presets2 = new int[]{0,1,2,4};

		currentsize = 7;		// начальный размер платформ
		generHeight = 75;		// Высота необходимая для итерации

		currentheight = 0;		// Начальная текущая высота
		currentplat = 0;		// Начальная текущая платформа
		currentwall_height = 0;	// Начальная текущая высота стен


		// Must come before AddPlatform, because it sets the wall edges that platform positions
		// depend on.
		AddWall(15);			// Добавление кол-ва стен

		InvokeRepeating("GeneratParticles",6,6);		// Генерация Партиклов

		AddPlatform(50, currentsize);					// Добавление кол-ва платформ

		InvokeRepeating("RandomGenerateCoin",10,10);	// Генерация монат
		
		// Every child of wall_left needs an Interface, and wall_right needs at least as many
		// children, each with an Interface.
		for(int i = 0; i<wall_left.transform.childCount;i++)	// Смена спрайтов
		{
			wall_left.transform.GetChild(i).GetComponent<Interface>().ChangeInterface();
			wall_right.transform.GetChild(i).GetComponent<Interface>().ChangeInterface();
		}

	}

	// Update is called once per frame
	void Update () {
		// One batch adds about 150 units of platforms (50 × 3) and 153 units of walls (15 × 10.2).
		// Since batches come every 75 units, generation stays ahead of this object.
		if(transform.position.y >=generHeight)
		{
			AddWall(15);
			AddPlatform(50, currentsize);
			generHeight+=75;
		}


	}

	void RandomGenerateCoin(){
		int rand = Random.Range(0,100);
		// Gives a 25% chance every 10 s. The coin goes 10 to 20 units above this object and 3.5
		// units in from one wall. The right wall is chosen for 49 of the 100 values.
		if(rand<25)
		{
			//coin
			float pos = 0;
			float ypos = Random.Range(transform.position.y+10, transform.position.y+20);
			int vibor = Random.Range(0, 100);
			if(vibor>50){pos = pos_right - 3.5f;}
			else{pos = pos_left + 3.5f;}
			GameObject coine = Instantiate(coin);
			coine.transform.position = new Vector3(pos,ypos,0);
		}
	}
	/// <summary>
	/// Stacks wall pairs at x ±0.4, 10.2 units apart. The first pair of each call sets the edge
	/// positions.
	/// </summary>
	void AddWall(int count){										// Добавление стен
		for(int i = 0; i < count;i++)
		{
			GameObject wallLEFT = Instantiate(wall_left);
			GameObject wallRIGHT = Instantiate (wall_right);

			wallLEFT.transform.position = new Vector3(-0.4f,currentwall_height, 0);
			wallRIGHT.transform.position = new Vector3(0.4f,currentwall_height, 0);

			if(i==0){
				pos_left = wallLEFT.transform.GetChild(0).position.x;
				pos_right = wallRIGHT.transform.GetChild(0).position.x;
			}
			currentwall_height+=10.2f;
		}
	}
	/// <summary>
	/// Gives a 75% chance every 6 s. It spawns 8 to 14 particles, because the integer Random.Range
	/// excludes 15. Each particle is 0.5 units higher than the last, and its x offset comes from a
	/// random curve sampled in steps of 0.1.
	/// </summary>
	void GeneratParticles(){
		int vibros = Random.Range(0,100);
		if(vibros<75){
			float pos;
			int count1 = Random.Range(8,15);
			int vibor = Random.Range(0, 100);
			if(vibor>50){pos = pos_right - 3.5f;}
			else{pos = pos_left + 3.5f;}
			Vector3 start_pos = new Vector3(pos, Random.Range(transform.position.y+10, transform.position.y+20),0);
			AnimationCurve ourCurve = curves[Random.Range(0, curves.Length)];
			for(int j = 0; j<count1;j++)
			{
				GameObject a_particle = Instantiate(particl);
				a_particle.transform.position = start_pos;
				a_particle.transform.position += new Vector3(ourCurve.Evaluate(0.1f*j) , 0.5f*j,0);
			}
		}
	}
	/// <summary>
	/// At height 0, it first places a size-9 platform in the centre. After that, platforms are 3
	/// units apart. Their x is kept at least size/2.2 from each wall edge; for example, size 7
	/// gives about 3.18. Sizes 6–7 use presets1 and sizes 4–5 use presets2. Sizes above 7 keep
	/// prefab 0.
	/// </summary>
	void AddPlatform(int count, int size){										// Добавление платформ
		for(int i =0; i<count;i++)
		{
			if(currentheight == 0)
			{
				GameObject plat = Instantiate(Platforms[0]);
				plat.GetComponent<Platforms>().size = 9;
				plat.transform.position = new Vector3(0,currentheight,0);
				plat.name = currentplat.ToString();
				currentheight+=3;
				currentplat++;
			}
			float pos = Random.Range(pos_left + currentsize/2.2f, pos_right -currentsize/2.2f);
			
			int key = 0;
			if(size<=3){key = Random.Range(0, Platforms.Length);}
			else if(size<=5){key = presets2[Random.Range(0,presets2.Length)];}
			else if(size<=7){key = presets1[Random.Range(0,presets1.Length)];}
			
			GameObject platty = Instantiate(Platforms[key]);
			platty.GetComponent<Platforms>().size = currentsize;
			platty.transform.position = new Vector3(pos, currentheight,0);
			
			platty.name = currentplat.ToString();
			
			currentheight+=3;
			currentplat++;
		}
		// Sizes per batch run 7, 6, 5, 4, 3, then stay at 2.
		if(currentsize>2)currentsize--;
	}
}
