#!/usr/bin/env python3
"""Writes 001's placeholder content: blank PNGs of the sizes the code needs, Content.mgcb that
builds them and the fonts, and silent sounds (.xnb written here, since mgcb can't import audio
on this machine; songs point at one silent silence.ogg made with oggenc)."""
import os, struct, subprocess, zlib

# name: (width, height, RGBA)
TEXTURES = {
    "background": (64, 36, (70, 90, 130, 255)),
    "CompanyLogo": (400, 200, (60, 60, 60, 255)),
    "Overlays/shadowLayer": (100, 720, (0, 0, 0, 96)),
    "Overlays/BumperLeft": (60, 30, (200, 200, 200, 255)),
    "Overlays/BumperRight": (60, 30, (200, 200, 200, 255)),
    "Overlays/ButtonA": (40, 40, (200, 200, 200, 255)),
    "Overlays/ProgressTab": (16, 32, (255, 255, 255, 255)),
    "Overlays/ProgressTabLeft": (32, 16, (255, 255, 255, 255)),
    "Overlays/ProgressBackBar": (600, 16, (40, 40, 40, 255)),
    "Overlays/ProgressTopBar": (600, 16, (14, 213, 253, 255)),
    "Overlays/ProgressBackBarEnergy": (20, 300, (250, 200, 40, 255)),
    "Overlays/ProgressBackBar2": (20, 300, (40, 40, 40, 255)),
    "Overlays/ProgressTopBar2Grey": (20, 300, (128, 128, 128, 255)),
    "Overlays/Infinity": (32, 16, (255, 255, 255, 255)),
    "Overlays/TrialBeam": (8, 720, (255, 0, 0, 160)),
    "Sprites/Particles/part2": (8, 8, (255, 255, 255, 255)),
    "Sprites/Particles/smoke": (16, 16, (255, 255, 255, 255)),
    # The die animation: 58 square frames, so frame 56 is reached.
    "Sprites/Particles/burst": (58 * 32, 32, (255, 140, 0, 255)),
    "Sprites/Gem": (32, 32, (255, 230, 0, 255)),
    "Sprites/Enemies/Enemy": (48, 48, (255, 90, 40, 255)),
    "Tiles/Block": (80, 80, (110, 110, 120, 255)),
    "Tiles/Platform": (80, 80, (160, 160, 170, 255)),
    "Tiles/Speeder": (80, 80, (0, 220, 220, 255)),
    "Tiles/Finish": (80, 80, (240, 240, 240, 255)),
    "Tiles/Exit": (80, 80, (0, 200, 0, 255)),
    "Backgrounds/Background": (16, 9, (30, 44, 80, 255)),
}
for name in ["Cloud3", "Cloud2", "Cloud1", "BigCloud", "Ray"]:
    TEXTURES["Backgrounds/" + name] = (16, 9, (0, 0, 0, 0))
for name in ["completeTraining", "bronze", "silver", "gold"] + [n + "Black" for n in
        "bronze silver gold jump bolt death distance playtime complete basics starvation switching speed".split()]:
    TEXTURES["Sprites/Awards/" + name] = (96, 96, (20, 20, 20, 255) if name.endswith("Black") else (230, 180, 60, 255))
for folder, colour in [("Player", (220, 40, 40, 255)), ("Player2", (150, 60, 200, 255))]:
    for name in ["Idle", "Run", "Sprint", "Jump"]:
        TEXTURES["Sprites/%s/%s" % (folder, name)] = (64, 64, colour)
# The runners' pixel-collision mask: FrameWidth x FrameWidth of Idle.
TEXTURES["Sprites/Player/Idle1"] = (64, 64, (255, 255, 255, 255))

FONTS = ["Fonts/Calibri", "aharoni2"]
EFFECTS = ["moveUp", "moveDown", "select", "PlayerDied", "PlayerJump", "Award", "ExitReached", "GemCollected"]
SONGS = ["Starlight", "Background", "Portal", "Dimensions", "Synchronicity"]


def png(path, w, h, rgba):
    row = b"\0" + bytes(rgba) * w
    chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d))
    with open(path, "wb") as f:
        f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 6, 0, 0, 0))
                + chunk(b"IDAT", zlib.compress(row * h, 9)) + chunk(b"IEND", b""))


def xnb_string(s):
    b = s.encode()
    return bytes([len(b)]) + b


def xnb(path, readers, body):
    head = bytes([len(readers)]) + b"".join(xnb_string(r) + struct.pack("<i", 0) for r in readers) + b"\0"
    data = head + body
    with open(path, "wb") as f:
        f.write(b"XNBd\x05\x00" + struct.pack("<I", 10 + len(data)) + data)


mgcb = ["/outputDir:.", "/intermediateDir:obj", "/platform:DesktopGL", "/profile:Reach", "/compress:True", ""]
for name, (w, h, rgba) in sorted(TEXTURES.items()):
    os.makedirs(os.path.dirname(name) or ".", exist_ok=True)
    png(name + ".png", w, h, rgba)
    mgcb += ["#begin %s.png" % name, "/importer:TextureImporter", "/processor:TextureProcessor",
             "/processorParam:PremultiplyAlpha=True", "/processorParam:TextureFormat=Color", "/build:%s.png" % name, ""]
for name in FONTS:
    mgcb += ["#begin %s.spritefont" % name, "/importer:FontDescriptionImporter", "/processor:FontDescriptionProcessor",
             "/processorParam:PremultiplyAlpha=True", "/processorParam:TextureFormat=Color", "/build:%s.spritefont" % name, ""]
with open("Content.mgcb", "w") as f:
    f.write("\n".join(mgcb))

# SoundEffect: WAVEFORMATEX (PCM, mono, 22050 Hz, 16 bit), then 0.1 s of zero samples, loop start,
# loop length and duration in ms.
os.makedirs("Sounds", exist_ok=True)
samples = 2205
fmt = struct.pack("<HHIIHHH", 1, 1, 22050, 44100, 2, 16, 0)
for name in EFFECTS:
    xnb("Sounds/%s.xnb" % name, ["Microsoft.Xna.Framework.Content.SoundEffectReader"],
        b"\x01" + struct.pack("<I", len(fmt)) + fmt + struct.pack("<I", samples * 2) + bytes(samples * 2)
        + struct.pack("<iii", 0, samples, 100))
# Song: the streamed file's name beside the .xnb, then its duration in ms as an Int32 object.
with open("silence.raw", "wb") as f:
    f.write(bytes(44100 * 2))
subprocess.run(["oggenc", "-Q", "-r", "-B", "16", "-C", "1", "-R", "44100", "-o", "Sounds/silence.ogg", "silence.raw"], check=True)
os.remove("silence.raw")
for name in SONGS:
    xnb("Sounds/%s.xnb" % name, ["Microsoft.Xna.Framework.Content.SongReader", "Microsoft.Xna.Framework.Content.Int32Reader"],
        b"\x01" + xnb_string("silence.ogg") + b"\x02" + struct.pack("<i", 1000))
