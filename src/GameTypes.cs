/*
 * The enumerations that the scripts' inspector fields take: enemy kinds, sound channels, shop
 * unlocks, the edition (free is the Lite one, paided the full one), snowball kinds and powers.
 */
public enum enemyType { Flying, Ground }

public enum SoundType { Music, SFX }

public enum Upgrades { ChristmasLights, ChineseCannon }

public enum Type { free, paided }

public enum SnowType { Regular }

public enum PowerSType { Regular, Ice, Fire, Ghost }
