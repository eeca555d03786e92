using UnityEngine;

namespace zombiehunter
{
	public class NavMesh : MonoBehaviour {
		
		public GameObject Player;
		
		public UnityEngine.NavMeshAgent NAV;
		
		public Zombie ZB;
		// Use this for initialization
		void Start () {
			ZB=GetComponent<Zombie>();
			NAV=GetComponent<NavMeshAgent>();
			
			Player=GameObject.Find("PlayerTarget");
		}
		
		// Update is called once per frame
		void Update () {
			// Speed is set to zero here and never raised again in this class, while the
			// destination below keeps updating every frame.
			if(ZB.ZombieLife<=0 || ZB.distanse<=2){
				NAV.speed=0;
			}
			GetComponent<NavMeshAgent>().destination=Player.transform.position;
		}
	}
}
