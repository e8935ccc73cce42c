-- The database behind the OleDb stand-in (SQLite); the build makes ryosyu.mdb from it.
CREATE TABLE tblnum (den_no INTEGER);
CREATE TABLE tblsetting (syohizeiritu INTEGER);
INSERT INTO tblsetting (syohizeiritu) VALUES (5);
CREATE TABLE tblmydata (my_cd TEXT PRIMARY KEY, my_name TEXT, my_kana TEXT, my_zip TEXT, my_address TEXT, my_tel TEXT, my_fax TEXT);
CREATE TABLE tbltok (tok_cd TEXT PRIMARY KEY, tok_name TEXT, tok_kana TEXT, keisyo TEXT, tok_zip TEXT, tok_address TEXT, tok_tel TEXT);
CREATE TABLE tblkeisyo (keisyo TEXT PRIMARY KEY);
INSERT INTO tblkeisyo (keisyo) VALUES ('様');
INSERT INTO tblkeisyo (keisyo) VALUES ('御中');
CREATE TABLE tblinkan (inkan_no INTEGER PRIMARY KEY, inkan_name TEXT, inkan_image BLOB);
CREATE TABLE tbldenpyo (den_no TEXT PRIMARY KEY, den_date DATETIME, my_cd TEXT, tok_name TEXT, keisyo TEXT,
  kingaku INTEGER, syohizei INTEGER, tadasi TEXT, inkan_no INTEGER);
