#!/bin/sh
# Makes the media gateway stand-in's clip: 4 s of ffmpeg's test pattern (moving colour bars and a
# counter), 320x240 at 10 frames/s, H.264 baseline as an Annex-B stream with an access-unit
# delimiter before every frame (the stand-in cuts frames there), an I frame every 10 frames.
# Usage: make-clip.sh OUT.h264
OUT=${1:-clip.h264}
[ -s "$OUT" ] && exit 0
exec ffmpeg -hide_banner -loglevel error -y -f lavfi -i testsrc=size=320x240:rate=10 -t 4 \
    -c:v libx264 -profile:v baseline -pix_fmt yuv420p -g 10 -bf 0 \
    -bsf:v h264_metadata=aud=insert -f h264 "$OUT"
