#!/usr/bin/env python3
# Part of the native stand-in for the instrument's libraries (not the real device code).
# Reads the C# structs that the program marshals to and from the device libraries and writes
# wex_layout.h: for each root struct its marshalled size and a table of its fields (path, offset,
# element kind, count, stride), computed with the rules of the .NET/Mono marshaller for
# LayoutKind.Sequential (natural alignment, Pack 8, bool as 4-byte BOOL, char as 1 byte under
# CharSet.Ansi and 2 under Unicode, enums as their underlying type unless MarshalAs says otherwise).
# The C side fills results by path, so a struct that changes only loses the fields that went.
#
#   python3 cslayout.py OUT.h ROOT[,ROOT...] SRCDIR...
import os
import re
import sys

PRIM = {
    'byte': ('U8', 1), 'Byte': ('U8', 1), 'sbyte': ('I8', 1), 'SByte': ('I8', 1),
    'short': ('I16', 2), 'Int16': ('I16', 2), 'ushort': ('U16', 2), 'UInt16': ('U16', 2),
    'int': ('I32', 4), 'Int32': ('I32', 4), 'uint': ('U32', 4), 'UInt32': ('U32', 4),
    'long': ('I64', 8), 'Int64': ('I64', 8), 'ulong': ('U64', 8), 'UInt64': ('U64', 8),
    'float': ('F32', 4), 'Single': ('F32', 4), 'double': ('F64', 8), 'Double': ('F64', 8),
    'IntPtr': ('PTR', 8), 'UIntPtr': ('PTR', 8),
}
UNMANAGED = {'U1': ('U8', 1), 'I1': ('I8', 1), 'U2': ('U16', 2), 'I2': ('I16', 2),
             'U4': ('U32', 4), 'I4': ('I32', 4), 'Bool': ('I32', 4), 'U8': ('U64', 8),
             'I8': ('I64', 8), 'R4': ('F32', 4), 'R8': ('F64', 8)}


def strip_comments(s):
    s = re.sub(r'//[^\n]*', '', s)
    s = re.sub(r'/\*.*?\*/', '', s, flags=re.S)
    return s


def block_end(s, i):
    """Index just past the brace block that opens at s[i] == '{'."""
    depth = 0
    while i < len(s):
        c = s[i]
        if c == '{':
            depth += 1
        elif c == '}':
            depth -= 1
            if depth == 0:
                return i + 1
        elif c == '"':
            i += 1
            while i < len(s) and s[i] != '"':
                i += 2 if s[i] == '\\' else 1
        i += 1
    return i


enums = {}    # name -> (kind, size)
structs = {}  # name -> dict(fields=[...], charset=..., size=...)


def parse_file(path):
    s = strip_comments(open(path, encoding='utf-8', errors='replace').read())
    for m in re.finditer(r'\benum\s+(\w+)\s*(?::\s*(\w+))?\s*\{', s):
        enums[m.group(1)] = PRIM.get(m.group(2) or 'int', ('I32', 4))
    for m in re.finditer(r'((?:\[[^\]]*\]\s*)*)(?:(?:public|internal|private|protected|unsafe|partial)\s+)*(struct|class)\s+(\w+)\s*(?::[^{]*)?\{', s):
        attrs, name = m.group(1), m.group(3)
        if m.group(2) == 'class' and 'StructLayout' not in attrs:
            continue  # only a class with a layout is marshalled as a struct is
        start = m.end() - 1
        end = block_end(s, start)
        body = s[start + 1:end - 1]
        charset = 'Unicode' if re.search(r'CharSet\s*=\s*CharSet\.Unicode', attrs) else 'Ansi'
        size = re.search(r'\bSize\s*=\s*(\d+)', attrs)
        structs[name] = {'body': body, 'charset': charset, 'size': int(size.group(1)) if size else None}


def fields_of(body):
    """Top-level field declarations of a struct body: (attrs, type, [names])."""
    out = []
    i = 0
    depth = 0
    stmt = ''
    while i < len(body):
        c = body[i]
        if c == '{':
            # a method, property or nested type: skip it and the statement head
            i = block_end(body, i)
            stmt = ''
            continue
        if c == ';':
            out.append(stmt)
            stmt = ''
        else:
            stmt += c
        i += 1
    res = []
    for st in out:
        st = ' '.join(st.split())
        attrs = ' '.join(re.findall(r'\[[^\]]+\]', st))
        decl = re.sub(r'\[[^\]]+\]', ' ', st).strip()
        if '(' in decl or re.search(r'\b(static|const|event|delegate|using)\b', decl):
            continue
        decl = re.sub(r'\b(public|internal|private|protected|readonly|unsafe|volatile|new)\b', ' ', decl).strip()
        decl = decl.split('=')[0].strip()
        m = re.match(r'([\w.]+(?:\s*\[\s*\])?)\s+(.+)$', decl)
        if not m:
            continue
        typ = m.group(1).replace(' ', '')
        names = [n.strip() for n in m.group(2).split(',') if n.strip()]
        res.append((attrs, typ, names))
    return res


layouts = {}


def leaf(typ, attrs, charset):
    """(kind, size, align, struct-or-None) of one element."""
    um = re.search(r'MarshalAs\s*\(\s*(?:System\.Runtime\.InteropServices\.)?UnmanagedType\.(\w+)', attrs)
    um = um.group(1) if um else None
    sub = re.search(r'ArraySubType\s*=\s*(?:System\.Runtime\.InteropServices\.)?UnmanagedType\.(\w+)', attrs)
    base = typ.split('.')[-1]
    if um in ('ByValArray',) and sub and sub.group(1) in UNMANAGED:
        k, n = UNMANAGED[sub.group(1)]
        return k, n, n, None
    if um in UNMANAGED and um != 'ByValArray':
        k, n = UNMANAGED[um]
        return k, n, n, None
    if base in ('bool', 'Boolean'):
        return 'I32', 4, 4, None
    if base in ('char', 'Char'):
        return ('U16', 2, 2, None) if charset == 'Unicode' else ('U8', 1, 1, None)
    if base in PRIM:
        k, n = PRIM[base]
        return k, n, n, None
    if base in enums:
        k, n = enums[base]
        return k, n, n, None
    if base in structs:
        lay = layout(base)
        return 'STRUCT', lay['size'], lay['align'], base
    if base in ('string', 'String', 'object') or base:
        # reference types inside a struct marshal as a pointer
        return 'PTR', 8, 8, None


def layout(name):
    if name in layouts:
        return layouts[name]
    st = structs[name]
    off = 0
    align = 1
    flist = []
    for attrs, typ, names in fields_of(st['body']):
        um = re.search(r'UnmanagedType\.(\w+)', attrs)
        um = um.group(1) if um else None
        cnt = re.search(r'SizeConst\s*=\s*(\d+)', attrs)
        cnt = int(cnt.group(1)) if cnt else None
        for fname in names:
            if typ.endswith('[]'):
                k, n, a, s = leaf(typ[:-2], attrs, st['charset'])
                count = cnt or 0
            elif typ.split('.')[-1] in ('string', 'String') and um == 'ByValTStr':
                w = 2 if st['charset'] == 'Unicode' else 1
                k, n, a, s = ('U16' if w == 2 else 'U8'), w, w, None
                count = cnt or 0
            else:
                k, n, a, s = leaf(typ, attrs, st['charset'])
                count = 1
            a = min(a, 8)
            off = (off + a - 1) // a * a
            flist.append({'name': fname, 'off': off, 'kind': k, 'size': n, 'count': count, 'struct': s})
            off += n * count
            align = max(align, a)
    size = (off + align - 1) // align * align
    if st['size'] and st['size'] > size:
        size = st['size']
    lay = {'size': max(size, 1), 'align': align, 'fields': flist}
    layouts[name] = lay
    return lay


def flatten(name, prefix, base, out):
    for f in layout(name)['fields']:
        path = prefix + f['name']
        off = base + f['off']
        if f['struct']:
            if f['count'] == 1:
                flatten(f['struct'], path + '.', off, out)
            else:
                # each element of a struct array, as path[i].field
                for i in range(f['count']):
                    flatten(f['struct'], '%s[%d].' % (path, i), off + i * f['size'], out)
        else:
            out.append((path, off, f['kind'], f['size'], f['count']))


def main():
    outp, roots, dirs = sys.argv[1], sys.argv[2].split(','), sys.argv[3:]
    for d in dirs:
        for r, _, files in os.walk(d):
            for fn in sorted(files):
                if fn.endswith('.cs'):
                    parse_file(os.path.join(r, fn))
    lines = ['/* Generated by cslayout.py from the program\'s C# structs: do not edit. */',
             '#ifndef WEX_LAYOUT_H', '#define WEX_LAYOUT_H', '#include "wex_fields.h"', '']
    for root in roots:
        if root not in structs:
            lines.append('/* %s: not found in the sources */' % root)
            lines.append('#define WX_SIZE_%s 0' % root)
            lines.append('static const wx_field WX_FIELDS_%s[] = { { 0, 0, 0, 0, 0 } };' % root)
            continue
        out = []
        flatten(root, '', 0, out)
        lines.append('#define WX_SIZE_%s %d' % (root, layout(root)['size']))
        lines.append('static const wx_field WX_FIELDS_%s[] = {' % root)
        for path, off, kind, size, count in out:
            lines.append('    { "%s", %d, WX_%s, %d, %d },' % (path, off, kind, size, count))
        lines.append('    { 0, 0, 0, 0, 0 }')
        lines.append('};')
        lines.append('')
    lines.append('#endif')
    open(outp, 'w').write('\n'.join(lines) + '\n')


if __name__ == '__main__':
    main()
