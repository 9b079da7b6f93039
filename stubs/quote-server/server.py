# Stand-in for the public quote service (chart.yahoo.com/table.txt) that ReaderFromNet asks,
# for tests and local runs: serves made-up prices and dividends from data/ on 127.0.0.1.
# Usage: python3 stubs/quote-server/server.py PORT   (requests reach it through an HTTP proxy
# setting, so the path may be a full http://chart.yahoo.com/... URL).
import csv, datetime, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data')
PRICE_HEADER = 'Date,Open,High,Low,Close,Volume,Adj Close'


def read_rows(name):
    with open(os.path.join(DATA, name)) as f:
        return list(csv.reader(f))[1:]


def aggregate(rows, key):
    """rows oldest first; one bar per key: open of first, close/adj of last, max high, min low."""
    bars = []
    for r in rows:
        if bars and key(bars[-1][0]) == key(r[0]):
            b = bars[-1]
            b[2] = max(b[2], r[2], key=float)
            b[3] = min(b[3], r[3], key=float)
            b[4], b[5], b[6] = r[4], str(int(b[5]) + int(r[5])), r[6]
        else:
            bars.append(list(r))
    return bars


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        q = {k: v[0] for k, v in parse_qs(urlsplit(self.path).query).items()}
        symbol = q.get('s', '')
        if not (symbol.isalnum() and symbol.isupper() and os.path.exists(os.path.join(DATA, symbol + '.csv'))):
            return self.send_error(404, 'No such symbol')
        try:
            year = lambda yy: 2000 + int(yy) if int(yy) < 70 else 1900 + int(yy)
            start = datetime.date(year(q['c']), int(q['a']) + 1, int(q['b'])).isoformat()
            end = datetime.date(year(q['f']), int(q['d']), int(q['e'])).isoformat()
            g = q['g']
        except (KeyError, ValueError):
            return self.send_error(400, 'Bad dates')
        if g == 'v':
            rows = [r[1:] for r in read_rows('dividends.csv') if r[0] == symbol]
            header = 'Date,Dividends'
        else:
            rows = sorted(read_rows(symbol + '.csv'))
            header = PRICE_HEADER
        rows = [r for r in rows if start <= r[0] <= end]
        if g == 'w':
            rows = aggregate(rows, lambda d: datetime.date.fromisoformat(d).isocalendar()[:2])
        elif g == 'm':
            rows = aggregate(rows, lambda d: d[:7])
        elif g not in ('d', 'v'):
            return self.send_error(400, 'g must be d, w, m or v')
        body = '\n'.join([header] + [','.join(r) for r in reversed(rows)]) + '\n'
        data = body.encode('ascii')
        self.send_response(200)
        self.send_header('Content-Type', 'text/csv')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
