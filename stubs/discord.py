# Stand-in for the Discord client's IPC socket: prints each frame, answers the handshake with READY.
import os, socket, struct
path = os.environ["XDG_RUNTIME_DIR"] + "/discord-ipc-0"
if os.path.exists(path):
    os.remove(path)
server = socket.socket(socket.AF_UNIX)
server.bind(path)
server.listen()
ready = b'{"cmd": "DISPATCH", "evt": "READY"}'
while True:
    conn = server.accept()[0]
    while head := conn.recv(8, socket.MSG_WAITALL):
        op, size = struct.unpack("<II", head)
        print(op, conn.recv(size, socket.MSG_WAITALL).decode(), flush=True)
        if op == 0:
            conn.sendall(struct.pack("<II", 1, len(ready)) + ready)
