-- Schema of the quote form's database (SQLite); ./start creates App_Data/datos.db from it.
create table gen_config (id integer primary key, config text, modulo text, valor text, eid text);
create table doc_subtipoDocumento (id integer primary key, subtipoDocumento text, id_tipoDocumento int, prefijo text, predeterminado bit);
create table doc_documento (id integer primary key, numero text, id_tercero_cliente int, id_documento int, id_subtipoDocumento int, eid text);
create table [doc_documento.cotizacion] (id integer primary key, id_usuario_asesor int, version int);
create table [doc_documento.ot] (id integer primary key, id_sucursal int, id_equipo int);
create table [doc_documento.solicitud] (id integer primary key, id_sucursal int, id_equipo int);
create table [doc_documento.alquiler] (id integer primary key);
create table doc_prioridadDocumento (id integer primary key, prioridadDocumento text, tiempoRespuesta int, id_tipoDocumento int);
create table doc_prioridadSubtipoDocumento (id integer primary key, id_subtipoDocumento int, id_prioridadDocumento int, eid text);
create table seg_cargo (id integer primary key, cargo text, esComercial bit, esCotClientesAsociados bit);
create table seg_usuario (id integer primary key, usuario text, id_cargo int, id_perfil int, id_usuarioPadre int);
create table ter_estadoTercero (id integer primary key, estadoTercero text);
create table ter_tercero (id integer primary key, tercero text, id_estadoTercero int, contacto text, email text, eid text);
create table ter_sucursal (id integer primary key, sucursal text, id_tercero int, id_estadoTercero int, contacto text, email text, eid text);
create table ter_contacto (id integer primary key, contacto text, cargo text, email text, id_tercero int, id_usuario int not null default 0, active bit, eid text);
create table ter_contacto_sucursal (id integer primary key, id_contacto int, id_sucursal int, active bit);
create table equ_equipo (id integer primary key, equipo text, id_tercero int, id_sucursal int, nombreContacto text, id_tercero_servicio int);
create table equ_detalleAlquiler (id integer primary key, id_equipo int, [id_documento.alquiler] int, estadoalquiler int, active bit);

create view v_ter_contacto as
    select c.*, u.id_perfil as seg_usuario_id_perfil from ter_contacto c left join seg_usuario u on u.id = c.id_usuario;
create view v_ter_contacto_sucursal as
    select cs.*, c.id_usuario as ter_contacto_id_usuario, c.id_tercero as ter_contacto_id_tercero, s.eid
    from ter_contacto_sucursal cs join ter_contacto c on c.id = cs.id_contacto join ter_sucursal s on s.id = cs.id_sucursal;

insert into gen_config (config, modulo, valor, eid) values
    ('REST', 'documentos', '30 días', '01'),
    ('porcentajeAdministracion', 'documentos', '10', '01'),
    ('porcentajeImprevistos', 'documentos', '5', '01'),
    ('porcentajeUtilidad', 'documentos', '8', '01');
insert into ter_estadoTercero (id, estadoTercero) values (1, 'Habilitado'), (2, 'Bloqueado por cartera vencida');
insert into doc_subtipoDocumento (id, subtipoDocumento, id_tipoDocumento, prefijo, predeterminado) values
    (1, 'Cotización de servicio', 2, 'COS', 1),
    (2, 'Cotización de repuestos', 2, 'COR', 0);
insert into doc_prioridadDocumento (id, prioridadDocumento, tiempoRespuesta, id_tipoDocumento) values
    (1, 'Alta', 4, 2), (2, 'Media', 24, 2), (3, 'Baja', 72, 2);
