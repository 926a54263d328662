#!/bin/sh
# Certificate for the BookmakerSites stand-in: a self-signed certificate for the host names of the
# sites it serves over https (CONNECT through the proxy), kept as sites.pfx where the server looks
# for it, and trusted in Mono's BTLS store for the client (shared/recipes/wcf-https.md).
# Run it as the user(s) that run the server and the client, with the same XDG_CONFIG_HOME.
set -e
CONF=${XDG_CONFIG_HOME:-$HOME/.config}
CERTDIR=$CONF/valnolor-bookmakersites
mkdir -p "$CERTDIR" "$CONF/.mono/new-certs/Trust"
[ -f "$CERTDIR/sites.crt" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=BookmakerSites stand-in" \
  -addext "subjectAltName=DNS:sports.gamebookers.com,DNS:www.18bet.com,DNS:openexchangerates.org" \
  -keyout "$CERTDIR/sites.key" -out "$CERTDIR/sites.crt" 2>/dev/null
# Mono reads PKCS#12 only in the legacy (RC2/3DES) format.
openssl pkcs12 -export -legacy -passout pass: -inkey "$CERTDIR/sites.key" -in "$CERTDIR/sites.crt" -out "$CERTDIR/sites.pfx" 2>/dev/null \
  || openssl pkcs12 -export -passout pass: -inkey "$CERTDIR/sites.key" -in "$CERTDIR/sites.crt" -out "$CERTDIR/sites.pfx"
cp "$CERTDIR/sites.crt" "$CONF/.mono/new-certs/Trust/$(openssl x509 -noout -subject_hash -in "$CERTDIR/sites.crt").0"
echo "BookmakerSites certificate ready ($CERTDIR/sites.pfx)"
