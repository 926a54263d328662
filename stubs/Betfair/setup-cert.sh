#!/bin/sh
# Certificate for the Betfair stand-in (Mono's HttpListener and BTLS; see shared/recipes/wcf-https.md).
# Run as the user(s) running the server and the client, with the same XDG_CONFIG_HOME.
# PORTS: the ports the server listens on (443 for the login page under its own host name).
set -e
PORTS=${PORTS:-"8444 443"}
CONF=${XDG_CONFIG_HOME:-$HOME/.config}
CERTDIR=${CERTDIR:-$CONF/.mono/betfair-stand-in}
SAN="DNS:localhost,IP:127.0.0.1"
for d in com es it ro se; do SAN="$SAN,DNS:identitysso.betfair.$d,DNS:www.betfair.$d"; done
mkdir -p "$CERTDIR" "$CONF/.mono/httplistener" "$CONF/.mono/new-certs/Trust"
# Its own subject, so its trust file (<subject hash>.0) does not replace another stand-in's CN=localhost one.
# Mono's HttpListener fails the handshake with some keys that have a part shorter than its full length (the
# private exponent in about one key in twelve): such a key is made again.
short_key() { openssl rsa -in "$1" -noout -text | awk '/^[A-Za-z]/ { f = $1; next } { gsub(/[ :]/, ""); h[f] = h[f] $0 }
  END { for (k in h) { s = h[k]; sub(/^(00)+/, "", s); if (length(s) < (k == "modulus:" || k == "privateExponent:" ? 512 : 256)) exit 0 } exit 1 }'; }
while [ ! -f "$CERTDIR/betfair.crt" ] || short_key "$CERTDIR/betfair.key"; do
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 \
    -subj "/O=Betfair stand-in/CN=localhost" -addext "subjectAltName=$SAN" \
    -keyout "$CERTDIR/betfair.key" -out "$CERTDIR/betfair.crt" 2>/dev/null
done
for p in $PORTS; do
  openssl x509 -in "$CERTDIR/betfair.crt" -outform DER -out "$CONF/.mono/httplistener/$p.cer"
  openssl rsa -in "$CERTDIR/betfair.key" -outform PVK -pvk-none -out "$CONF/.mono/httplistener/$p.pvk" 2>/dev/null
done
cp "$CERTDIR/betfair.crt" "$CONF/.mono/new-certs/Trust/$(openssl x509 -noout -subject_hash -in "$CERTDIR/betfair.crt").0"
echo "certificate $CERTDIR/betfair.crt for ports $PORTS"
