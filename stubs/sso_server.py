# A plain stand-in for the AWS IAM Identity Center sign-in service (SSO OIDC and the SSO portal),
# not a reimplementation: it answers the four requests of s3cli's SSO account just well enough for
# the device login to run here. Point the program at it with AWS_ENDPOINT_URL_SSO_OIDC and
# AWS_ENDPOINT_URL_SSO (both http://127.0.0.1:PORT).
#
# Usage: python3 stubs/sso_server.py PORT
#
# The device login counts as completed after the first token poll, which answers
# authorization_pending. GetRoleCredentials returns keys made from the account id and role name,
# expiring in one hour.
import json
import secrets
import sys
import time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

clients = {}  # clientId -> clientSecret
devices = {}  # deviceCode -> number of token polls so far
tokens = set()  # issued access tokens


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, body, error_type=None):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        if error_type:
            self.send_header("x-amzn-ErrorType", error_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        path = urlparse(self.path).path
        if path == "/client/register":
            client_id, client_secret = secrets.token_hex(8), secrets.token_hex(16)
            clients[client_id] = client_secret
            return self.reply(200, {"clientId": client_id, "clientSecret": client_secret,
                                    "clientIdIssuedAt": int(time.time()),
                                    "clientSecretExpiresAt": int(time.time()) + 90 * 86400})
        if clients.get(body.get("clientId")) != body.get("clientSecret"):
            return self.reply(400, {"error": "invalid_client"}, "InvalidClientException")
        if path == "/device_authorization":
            device_code, user_code = secrets.token_hex(16), secrets.token_hex(4).upper()
            devices[device_code] = 0
            # Given without a scheme, so the program does not start a browser for it, which
            # a machine without a desktop does not have.
            uri = "%s:%d/device" % self.server.server_address
            return self.reply(200, {"deviceCode": device_code, "userCode": user_code,
                                    "verificationUri": uri,
                                    "verificationUriComplete": uri + "?user_code=" + user_code,
                                    "expiresIn": 600, "interval": 1})
        if path == "/token":
            code = body.get("deviceCode")
            if body.get("grantType") != "urn:ietf:params:oauth:grant-type:device_code" or code not in devices:
                return self.reply(400, {"error": "invalid_grant"}, "InvalidGrantException")
            devices[code] += 1
            if devices[code] == 1:
                return self.reply(400, {"error": "authorization_pending"}, "AuthorizationPendingException")
            del devices[code]
            token = secrets.token_hex(16)
            tokens.add(token)
            return self.reply(200, {"accessToken": token, "tokenType": "Bearer", "expiresIn": 3600})
        self.reply(404, {"message": "not found"})

    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/federation/credentials":
            return self.reply(404, {"message": "not found"})
        if self.headers.get("x-amz-sso_bearer_token") not in tokens:
            return self.reply(401, {"message": "Session token not found or invalid"}, "UnauthorizedException")
        query = parse_qs(url.query)
        account, role = query.get("account_id", [""])[0], query.get("role_name", [""])[0]
        self.reply(200, {"roleCredentials": {
            "accessKeyId": "ASIA-%s-%s" % (account, role),
            "secretAccessKey": "secret-%s-%s" % (account, role),
            "sessionToken": "session-%s-%s" % (account, role),
            "expiration": int((time.time() + 3600) * 1000)}})


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
