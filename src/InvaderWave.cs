/*
 * Builds one invader wave on a grid of columns by rows. GeneratePattern picks random cells in the
 * left half, including the middle column when the column count is odd, and mirrors each pick to
 * the opposite column, so every formation is left-right symmetric. Each pick may get a shield, and
 * both its chance and its strength rise with the current difficulty. Build then walks the grid,
 * takes one enemy pool per row and pulls an enemy for each marked cell. It asks the powerup
 * controller whether that enemy carries a powerup or a coin, then places it at its offset from the
 * origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class InvaderWave : WaveData {

    /// <summary>
    /// Per-cell plan; a default cell has spawn false and no shield.
    /// </summary>
    struct SpawnInfo {
        public bool spawn;
        public int shield;
    }

    public float columnSpacing = 13f;
    public float rowSpacing = 15f;
    public float invaderScale = 1f;
    public int invaderHP = 1;
    public int maxShieldHp = 4;
    public int shieldHpDifficultPeriod = 2;
    public int invaderPoints = 1;
    public int shieldBonusPoints = 1;
    public bool invaderUnstoppable;
    public int minShieldHp;
    public bool allowDrops = true;
    public bool isBrute;
    public int columns = 7;
    public int rows = 3;
    public int shootStartBeatDelay = 8;

    public int minEnemies = 7;
    public int maxEnemies = 15;

    public AnimationCurve shieldDifficultyCurve;
    public float shieldDifficultyRate = 0.1f;

    public float shieldChanceMin = 0f;
    public float shieldChanceMax = 0.8f;

    /// <summary>
    /// The pattern must be sized columns by rows, because the half is measured from the array while
    /// mirroring uses the columns field. With 7 columns, ceil(7 / 2) gives source columns 0 to 3,
    /// and column 3 mirrors onto itself, so a pick there spawns one enemy instead of two.
    /// </summary>
    private void GeneratePattern(SpawnInfo[,] pattern) {
        int columnCount = Mathf.CeilToInt(pattern.GetLength(0) / 2f);
        List<Vector2> indexes = new List<Vector2>();
        // use half to duplicate the other half
        for (int c = 0; c < columnCount; c++) {
            for (int r = 0; r < pattern.GetLength(1); r++) {
                indexes.Add(new Vector2(c, r));
            }
        }
        // The int form of Random.Range leaves out its maximum, so 7 and 15 give 7 to 14, which
        // integer division halves to 3 to 7 picks. The loop also stops early once every source
        // cell is taken.
        var count = UnityEngine.Random.Range(minEnemies, maxEnemies) / 2;
        // use half to duplicate
        int i = 0;
        while (i < count && indexes.Count > 0) {
            var diceRoll = indexes[UnityEngine.Random.Range(0, indexes.Count)];
            indexes.Remove(diceRoll);
            i++;

            // For example, rate 0.1 at difficulty 5 gives 0.5, which the curve maps before the
            // lerp between the minimum and maximum chance; from difficulty 10 upward the input
            // stays at 1.
            float lerp = Mathf.Clamp01(shieldDifficultyRate * GameContext.current.difficultyLevel);
            float shieldChance = Mathf.Lerp(shieldChanceMin, shieldChanceMax, shieldDifficultyCurve.Evaluate(lerp));
            var hasShield = UnityEngine.Random.Range(0f, 1f) < shieldChance;
            int shield = 0;
            // At difficulty 5 with a period of 2, the shield gets 2 points, capped at maxShieldHp;
            // a period of 0 leaves enemies unshielded and avoids dividing by zero.
            if (hasShield && this.shieldHpDifficultPeriod > 0) {
                shield = Mathf.Min(GameContext.current.difficultyLevel / shieldHpDifficultPeriod, maxShieldHp);
            }

            // horizontal flip
            int x = (int)diceRoll.x;
            int y = (int)diceRoll.y;

            pattern[x, y].spawn = true;
            pattern[x, y].shield = shield;
            pattern[columns - 1 - x, y].spawn = true;
            pattern[columns - 1 - x, y].shield = shield;
        }
    }

    public override Wave Build(Vector3 originPoint) {
        Wave wave = new Wave();
        SpawnInfo[,] spawnPattern = new SpawnInfo[columns, rows];
        GeneratePattern(spawnPattern);

        for (int y = 0; y < this.rows; y++) {
            List<EnemyPool> pools = PoolManager.Instance.enemies.invaders;
            // Brute pools are used only for a brute wave and only when at least one brute pool
            // exists.
            if (isBrute && PoolManager.Instance.enemies.brutes.Count > 0) {
                pools = PoolManager.Instance.enemies.brutes;
            }
            // get the same enemy type per row
            EnemyPool pool = pools[Random.Range(0, pools.Count)];
            for (int x = 0; x < this.columns; x++) {
                // Offsets grow to the right with x and upward with y, so cell 0,0 sits at the
                // origin point.
                Vector3 spawnOffset = Vector3.right * x * this.columnSpacing + Vector3.up * y * this.rowSpacing;
                if (spawnPattern[x, y].spawn) {
                    Enemy enemy = pool.Get();

                    wave.RegisterEnemy(enemy);

                    int shieldHp = spawnPattern[x, y].shield;

                    Enemy.ItemType item = Enemy.ItemType.None;
                    // A powerup takes priority, and a coin is asked for only when no powerup is
                    // required, so an enemy carries at most one item.
                    if (allowDrops) {
                        if (PowerupController.Instance.RequireDrop()) {
                            item = Enemy.ItemType.Powerup;
                        } else if (PowerupController.Instance.RequireCoin()) {
                            item = Enemy.ItemType.Coin;
                        }
                    }
                    // Shield points add bonus score: 1 base point plus 1 per shield point gives 3
                    // at shield 2.
                    int points = this.invaderPoints + (this.shieldBonusPoints * shieldHp);
                    EnemyType enemyType = this.isBrute ? EnemyType.Brute : EnemyType.Invader;

                    enemy.Init(item, points, enemyType, this.invaderHP, shieldHp, this.invaderUnstoppable, this.shootStartBeatDelay, this.invaderScale);

                    enemy.transform.position = originPoint + spawnOffset;
                }
            }
        }

        return wave;
    }
}
