# Starts Debian's pyftpdlib FTP server on 127.0.0.1:21 with the two accounts the program uses:
# the shop account of the sample INI (photos into path/_pic, descriptions into path/_opisy) and
# the error-report account of LOG.report (folder httpdocs).
import os, sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

root = sys.argv[1]
shop, reports = os.path.join(root, "shop"), os.path.join(root, "reports")
for d in (os.path.join(shop, "sklep", "_pic"), os.path.join(shop, "sklep", "_opisy"), os.path.join(reports, "httpdocs")):
    os.makedirs(d, exist_ok=True)
auth = DummyAuthorizer()
auth.add_user("sklep", "sklep123", shop, perm="elradfmwMT")
auth.add_user("FTP_USER", "FTP_PASSWORD", reports, perm="elradfmwMT")
handler = FTPHandler
handler.authorizer = auth
handler.passive_ports = range(30000, 30100)
FTPServer(("127.0.0.1", 21), handler).serve_forever()
