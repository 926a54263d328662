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
# Mono's HttpListener fails the handshake with a key whose private exponent is shorter than the modulus
# (as in about one key in twelve): such a key is made again.
short_d() { openssl rsa -in "$1" -noout -text | awk '/^privateExponent/{f=1;next} /^[a-z]/{f=0} f' | tr -d ' :\n' | sed 's/^\(00\)*//' | awk '{exit length($0) == 512}'; }
while [ ! -f "$CERTDIR/betfair.crt" ] || short_d "$CERTDIR/betfair.key"; do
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
