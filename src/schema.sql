-- Tablas del sitio (Terminales, Celulares, Preautorizador) y sus catálogos iniciales.
-- Fechas en DATE (se escriben como yyyymmdd), horas como texto hhmmss.

create table tbl_ter_seguridad (des_usuario varchar(30) not null, des_pass varchar(40) not null, des_nombre varchar(100) not null, num_rol int not null, num_app int not null, primary key (des_usuario, num_app));

create table tbl_ter_catalogo (cve_seccion varchar(10) not null primary key, des_seccion varchar(40) not null);
create table tbl_ter_log (des_terminalid varchar(16), des_terminalname varchar(40), des_terminalnew varchar(40), des_nodo varchar(10), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));

create table tbl_cel_lista (des_listaid varchar(10), des_listaname varchar(50), des_tipo varchar(20), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));
create table tbl_cel_celulares (des_lista varchar(50), des_celular varchar(10), des_fiid varchar(20), des_accion varchar(20), bol_bloqueo boolean, bol_desbloqueo boolean, bol_eliminar boolean);
create table tbl_cel_log (des_lista varchar(50), des_celular varchar(10), des_fiid varchar(20), des_accion varchar(20), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));
create table tbl_tar_tarjetas (des_lista varchar(50), des_tarjeta varchar(19), des_accion varchar(20));
create table tbl_tar_log (des_lista varchar(50), des_tarjeta varchar(19), des_accion varchar(20), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));
create table tbl_pre_prefijos (des_lista varchar(50), des_prefijo varchar(19), des_accion varchar(20));
create table tbl_pre_log (des_lista varchar(50), des_prefijo varchar(19), des_accion varchar(20), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));
create table tbl_lis_log (des_lista varchar(50), des_tipo varchar(20), des_archivo varchar(255), des_registros varchar(10), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));

create table tbl_pre_catgiros (des_giro varchar(4) not null primary key, des_descripcion varchar(100) not null);
create table tbl_pre_giros (des_grupo varchar(50) not null, des_giro varchar(4));
create table tbl_pre_afiliaciones (des_grupo varchar(50) not null, des_afiliacion varchar(20));
create table tbl_pre_catmodos (des_modo varchar(2) not null primary key, des_descripcion varchar(100) not null);
create table tbl_pre_modos (des_grupo varchar(50) not null, des_modo varchar(2));
create table tbl_pre_countrycode (des_codigo varchar(3) not null primary key, des_pais varchar(60) not null);
create table tbl_pre_paises (des_grupo varchar(50) not null, des_pais varchar(3));
create table tbl_pre_statecode (des_codigo varchar(3) not null primary key, des_estado varchar(60) not null);
create table tbl_pre_estados (des_grupo varchar(50) not null, des_estado varchar(3));
create table tbl_pre_sc (des_grupo varchar(50) not null, des_sc varchar(3));

create table tbl_fil_reglas (des_idregla varchar(4), des_descripcion varchar(100), des_tarjeta varchar(16), des_montotrans varchar(30), des_monto varchar(20), des_acumd varchar(20), des_acums varchar(20), des_acumq varchar(20), des_acumm varchar(20), des_transd varchar(10), des_transs varchar(10), des_transq varchar(10), des_transm varchar(10), des_giro varchar(4), des_afiliacion varchar(20), des_grupogiros varchar(50), des_grupoafiliaciones varchar(50), des_grupomodos varchar(50), des_modo varchar(5), des_horai varchar(4), des_horaf varchar(4), des_ip varchar(40), des_blacklist varchar(1), des_usuario varchar(30), des_code varchar(3), des_grupocode varchar(50), des_pais varchar(60), des_grupopais varchar(50), des_estado varchar(3), des_grupoestado varchar(50), des_trama text);
create table tbl_fil_log (des_idregla varchar(4), des_tarjeta varchar(16), des_descripcion varchar(100), des_accion varchar(10), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));
create table tbl_bin_reglas (des_idregla varchar(4), des_descripcion varchar(100), des_prefijo varchar(16), des_montotrans varchar(30), des_monto varchar(20), des_acumd varchar(20), des_acums varchar(20), des_acumq varchar(20), des_acumm varchar(20), des_transd varchar(10), des_transs varchar(10), des_transq varchar(10), des_transm varchar(10), des_giro varchar(4), des_afiliacion varchar(20), des_grupogiros varchar(50), des_grupoafiliaciones varchar(50), des_grupomodos varchar(50), des_modo varchar(5), des_horai varchar(4), des_horaf varchar(4), des_bloqueo varchar(40), des_estadobloqueo varchar(1), des_usuario varchar(30), des_code varchar(3), des_grupocode varchar(50), des_pais varchar(60), des_grupopais varchar(50), des_estado varchar(3), des_grupoestado varchar(50), des_trama text);
create table tbl_bin_log (des_idregla varchar(4), des_prefijo varchar(16), des_descripcion varchar(100), des_accion varchar(10), des_usuario varchar(30), fec_fecha date, fec_hora varchar(6));

-- Un administrador por aplicación (clave SHA1, como la guarda Seguridad): admin / admin123
insert into tbl_ter_seguridad values ('admin', sha1('admin123'), 'Administrador Terminales', 1, 1), ('admin', sha1('admin123'), 'Administrador Celulares', 1, 2), ('admin', sha1('admin123'), 'Administrador Preautorizador', 1, 3);

insert into tbl_ter_catalogo values ('01', 'OXXO SUC 101 MONTERREY NL'), ('02', 'OXXO SUC 102 SAN PEDRO NL'), ('03', 'FARMACIA GDL CENTRO JAL'), ('04', 'GASOLINERA PERIFERICO CDMX'), ('05', 'SUPERMERCADO NORTE PUE');

insert into tbl_pre_catgiros values ('4111', 'Transporte de pasajeros'), ('5311', 'Tiendas departamentales'), ('5411', 'Supermercados'), ('5541', 'Gasolineras'), ('5812', 'Restaurantes'), ('5912', 'Farmacias'), ('5999', 'Comercios al menudeo'), ('7011', 'Hoteles');

insert into tbl_pre_catmodos values ('01', 'Digitado manual'), ('02', 'Banda magnetica'), ('05', 'Chip'), ('07', 'Sin contacto'), ('80', 'Fallback a banda'), ('90', 'Banda completa');

insert into tbl_pre_countrycode values ('484', 'Mexico'), ('840', 'Estados Unidos'), ('124', 'Canada'), ('170', 'Colombia'), ('724', 'Espana'), ('076', 'Brasil');

insert into tbl_pre_statecode values ('AGU', 'Aguascalientes'), ('CMX', 'Ciudad de Mexico'), ('JAL', 'Jalisco'), ('MEX', 'Estado de Mexico'), ('NLE', 'Nuevo Leon'), ('PUE', 'Puebla'), ('YUC', 'Yucatan');
