# Geocoder stand-in: answers the site's geocoding calls (GMapDM in web.config) from a small
# gazetteer file, in the XML form the site reads: result / geometry / location with lat and lng,
# or a reply with no result when the address is not in the gazetteer.
# Usage: python3 geocoder.py PORT gazetteer.csv   (CSV lines: place,lat,lng)
import csv
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape

PLACES = {}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        address = parse_qs(urlparse(self.path).query).get('address', [''])[0].strip()
        place = PLACES.get(address.lower())
        body = '<?xml version="1.0" encoding="UTF-8"?>\n<GeocodeResponse>'
        if place:
            body += ('<status>OK</status><result><formatted_address>%s</formatted_address><geometry>'
                     '<location><lat>%s</lat><lng>%s</lng></location></geometry></result>' % (escape(place[0]), place[1], place[2]))
        else:
            body += '<status>ZERO_RESULTS</status>'
        data = (body + '</GeocodeResponse>').encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/xml; charset=UTF-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    with open(sys.argv[2], newline='') as f:
        for name, lat, lng in csv.reader(f):
            PLACES[name.strip().lower()] = (name.strip(), lat.strip(), lng.strip())
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
