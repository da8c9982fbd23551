using UnityEngine;

/// <summary>
/// One explosion front moving one cell per step in a fixed grid direction.
/// </summary>
public class Explosion
{
	public Cell currentCell;
	public Vector2 dir;
	
	public Explosion(Cell cell, Vector2 dir)
	{
		currentCell = cell;
		this.dir.x = dir.x;
		this.dir.y = dir.y;
	}
	
	public void ExplodeAndMove()
	{
		currentCell.Explode();
		
		// Normal and blocked cells let the blast pass; bombs and viruses stop it.
		if(currentCell.cellType != CellTypes.NORMAL && currentCell.cellType != CellTypes.BLOCKED)
		{
			ExplosionEnded();
			
			// An unexploded bomb starts four new fronts in its own pattern, so chains branch from
			// bomb to bomb.
			if(currentCell.cellType == CellTypes.BOMB && !currentCell.bomb.hasExploded)
			{
				currentCell.bomb.Explode();
				GenerateNewExplosions();
				PreventBackwardsExplosions();
			}
			if(currentCell.cellType == CellTypes.VIRUS)
			{
				currentCell.virus.Explode();				
			}
			
			
		}
		else
		{
			if(GameManager.level.CanExplode(currentCell.coordinates + dir))
			{
				currentCell = GameManager.level.GetCellIn(currentCell.coordinates + dir);	//If explosion doesn't die, move forward ;)
			}
			else
			{
				ExplosionEnded();
			}
		}
	}
	
	private void ExplosionEnded()
	{
		GameManager.level.RemoveExplosion(this);
	}
	
	private void GenerateNewExplosions()
	{
		Vector2 dirAux = new Vector2(0,0);
		if(!currentCell.bomb.isRotated)
		{
			dirAux.Set(-1, 0);
			CreateExplosionAt(dirAux);
			dirAux.Set(1, 0);
			CreateExplosionAt(dirAux);
			dirAux.Set(0, -1);
			CreateExplosionAt(dirAux);
			dirAux.Set(0, 1);
			CreateExplosionAt(dirAux);
		}
		else
		{
			dirAux.Set(-1, -1);
			CreateExplosionAt(dirAux);
			dirAux.Set(1, 1);
			CreateExplosionAt(dirAux);
			dirAux.Set(1, -1);
			CreateExplosionAt(dirAux);
			dirAux.Set(-1, 1);
			CreateExplosionAt(dirAux);
		}
	}
	
	private void CreateExplosionAt(Vector2 dir)
	{
		//If the next position is a valid (not a hole) position we create a new Explosion to continue the path
		if(GameManager.level.CanExplode(currentCell.coordinates + dir))
		{
			GameManager.level.AddExplosion(new Explosion(GameManager.level.GetCellIn(currentCell.coordinates + dir), dir));
		}
	}
	
	/// <summary>
	/// Fills the cell the blast came from so the new fronts do not re-enter it.
	/// </summary>
	private void PreventBackwardsExplosions()
	{
		// We add a explosion on the opposite direction to prevent new Explosions on already exploded cells
		GameManager.level.PreventExplosion(new Explosion(GameManager.level.GetCellIn(currentCell.coordinates - dir), -dir));
	}
}
