#!/bin/sh
# Certificate for the FeedService stand-in (https on this machine), after shared/recipes/wcf-https.md:
# a self-signed CN=localhost certificate (also valid for 127.0.0.1), installed as Mono's HttpListener
# certificate for the port (server side) and trusted in Mono's BTLS store (client side).
# Run it as the user(s) that run the server and the client, with the same XDG_CONFIG_HOME.
# Usage: setup-cert.sh [port]   (default 8443; CERTDIR overrides where the key pair is kept)
set -e
PORT=${1:-${PORT:-8443}}
CONF=${XDG_CONFIG_HOME:-$HOME/.config}
CERTDIR=${CERTDIR:-$CONF/valnolor-feedservice}
mkdir -p "$CERTDIR" "$CONF/.mono/httplistener" "$CONF/.mono/new-certs/Trust"
# Mono's HttpListener fails the handshake with some keys that have a part shorter than its full length (the
# private exponent in about one key in twelve): such a key is made again.
short_key() { openssl rsa -in "$1" -noout -text | awk '/^[A-Za-z]/ { f = $1; next } { gsub(/[ :]/, ""); h[f] = h[f] $0 }
  END { for (k in h) { s = h[k]; sub(/^(00)+/, "", s); if (length(s) < (k == "modulus:" || k == "privateExponent:" ? 512 : 256)) exit 0 } exit 1 }'; }
while [ ! -f "$CERTDIR/localhost.crt" ] || short_key "$CERTDIR/localhost.key"; do
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 \
    -subj "/CN=localhost" -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" \
    -keyout "$CERTDIR/localhost.key" -out "$CERTDIR/localhost.crt" 2>/dev/null
done
openssl x509 -in "$CERTDIR/localhost.crt" -outform DER -out "$CONF/.mono/httplistener/$PORT.cer"
openssl rsa -in "$CERTDIR/localhost.key" -outform PVK -pvk-none -out "$CONF/.mono/httplistener/$PORT.pvk" 2>/dev/null
cp "$CERTDIR/localhost.crt" "$CONF/.mono/new-certs/Trust/$(openssl x509 -noout -subject_hash -in "$CERTDIR/localhost.crt").0"
echo "FeedService certificate ready for port $PORT ($CERTDIR/localhost.crt)"
