/*
 * Each GUI event, this compares the distance from a camera to this object, or to each live
 * particle, against a threshold using a chosen inequality. In Emitter mode, a true result plays
 * the particle system, and a false one stops and clears it. In Particles mode, a true result hides
 * a particle by saving its alpha and zeroing it, and a false result restores that alpha. If Start
 * finds no camera or particle system, the component stays inert.
 */
using UnityEngine;

public class ToggleParticleSystemWithDistance : MonoBehaviour {
	
	public GameObject camera = null;
	
	public ParticleTarget toggleTarget = ParticleTarget.Emitter;
	
	public float distance = 0.0f;
	
	public InequalitySignType InequalitySign = InequalitySignType.LessThan;
	
	public enum InequalitySignType : byte{
		LessThan,
		LessThanOrEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo
	}
	
	public enum ParticleTarget : byte{
		Emitter,
		Particles
	}
	
	
	GameObject my = null;
	ParticleSystem particlesystem = null;
	ParticleSystem.Particle[] particles;
	
	byte[] particlesColorAlpha;
	bool[] Firing;
	
	bool Enabled = true;
	
	void Start () {
		
		my = gameObject;
		
		if(camera == null) {
			
			GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
			if(obj == null) {
				Enabled = false;
				return;
			}
			
			camera = obj;
		}
	
		
		particlesystem = my.particleSystem;
		
		if(particlesystem == null) {
			Enabled = false;
			return;
		}
		
		
		// These buffers are indexed alike, so slot i of Firing and particlesColorAlpha tracks
		// particle i of the array that GetParticles fills.
		particles       = new ParticleSystem.Particle[particleSystem.maxParticles];
		Firing          = new bool[particleSystem.maxParticles];
		particlesColorAlpha  = new byte[particleSystem.maxParticles];
		
		
		int i = 0;
		foreach(byte j in particlesColorAlpha) {
			Firing[i] = false;
			// Seeds each saved alpha from the start color; for example, an alpha of 0.5 gives
			// (byte)127.5, which is 127.
			particlesColorAlpha[i] = (byte)( particlesystem.startColor.a * 0xff );
			i++;
		}
		
	}
	
	void OnGUI () {
		
		float Diff = 0.0f;
		bool Result = false;
		
		if(Enabled) {
		
			switch(toggleTarget) {
				case ParticleTarget.Emitter :
					
					Diff = Vector3.Distance(my.transform.position, camera.transform.position);
					Result = Processing(Diff);
					
					if(Result) {
						EnableParticleSystem();
					}
					else {
						DisabledParticleSystem();
					}
					
					break;
					
				case ParticleTarget.Particles :
					
					
					int count = particlesystem.GetParticles(particles);
					
					int i = 0;
					foreach(ParticleSystem.Particle p in particles) {
						// The particle position is offset by the system's position before
						// measuring, so it is treated as relative to the system.
						Vector3 dist = p.position + particlesystem.transform.position;
						
						Diff = Vector3.Distance(camera.transform.position, dist);
						Result = Processing(Diff);


						// Entries past the live count are left from earlier frames, so they are skipped
						// as dead ones are.
						if(p.lifetime <= 0.0f || i >= count) {
							i++;
							continue;
						}


						// The alpha is saved only on the first frame the test passes, so later
						// frames do not overwrite it with the zero written here.
						if(Result && !Firing[i]) {
							Color32 col = particles[i].color;
							
							particlesColorAlpha[i] = col.a;
							col.a = 0x0;
							
							particles[i].color = col;
							
							Firing[i] = true;
							
						}
						
						if(!Result) {
							Color32 col = particles[i].color;
							
							col.a = particlesColorAlpha[i];
							
							particles[i].color = col;
							
							Firing[i] = false;
						}
					
										
						i++;	
					}
					
					// Particle is a struct, so the edits above only take effect once the array is
					// written back, the live ones only.
					particlesystem.SetParticles(particles, count);
				
					break;
					
				default :
					break;
			}
		}
	}
	
	/// <summary>
	/// With LessThan and a distance of 10, a Diff of 10 gives false, while LessThanOrEqualTo gives
	/// true.
	/// </summary>
	bool Processing(float Diff) {
		bool Result = false;
		
		switch(InequalitySign) {
			case InequalitySignType.GreaterThan :
					if(Diff > distance) {
						Result = true;
					}
				break;
				
			case InequalitySignType.GreaterThanOrEqualTo :
					if(Diff >= distance) {
						Result = true;
					}
				break;
				
			case InequalitySignType.LessThan :
					if(Diff < distance) {
						Result = true;
					}
				break;
				
			case InequalitySignType.LessThanOrEqualTo :
					if(Diff <= distance) {
						Result = true;
					}
				break;
		}
		
		return Result;
	}
	
	void EnableParticleSystem() {
		// The isPlaying check stops Play from being called again while the system is already
		// playing.
		if(particlesystem.isPlaying) return;
		particlesystem.Play(false);
	}
	
	void DisabledParticleSystem() {
		if(particlesystem.isStopped) return;
		// Passing false affects only this system and not its children. Clear removes live
		// particles at once.
		particlesystem.Stop(false);
		particlesystem.Clear(false);
	}
}
