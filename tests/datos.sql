-- The tests' own rows, loaded after esquema.sql. Users 1 (commercial with associated clients) and 2 (technician).
insert into seg_cargo values (1, 'Comercial', 1, 1), (2, 'Técnico', 0, 0);
insert into seg_usuario values (1, 'Ana', 1, 1, 0), (2, 'Beto', 2, 1, 0), (3, 'Carla', 1, 1, 0);
insert into ter_tercero values (1, 'Cliente Uno', 1, 'Pedro Uno', 'pedro@uno.co', '01'), (2, 'Cliente Dos', 2, 'Luis Dos', 'luis@dos.co', '01'),
    (3, 'Proveedor SA', 1, '', '', '01');
insert into ter_sucursal values (1, 'Sede Norte', 1, 1, 'Marta Norte', 'marta@uno.co', '01'), (2, 'Sede Sur', 1, 1, 'Rosa Sur', 'rosa@uno.co', '01'),
    (3, 'Sede Dos', 2, 1, '', '', '01');
insert into ter_contacto values (1, 'Pedro Uno', 'Gerente', 'pedro@uno.co', 1, 1, 1, '01'), (2, 'Sonia Sur', 'Compras', 'sonia@uno.co', 1, 0, 1, '01');
insert into ter_contacto_sucursal values (1, 1, 1, 1), (2, 2, 2, 1);
insert into equ_equipo values (1, 'Compresor', 1, 1, 'Jorge Planta', 3), (2, 'Bomba', 1, 2, 'Iván Sur', 3), (3, 'Motor', 2, 3, '', 0);
insert into doc_subtipoDocumento values (3, 'Solicitud', 1, 'SOL', 0), (4, 'OT', 3, 'OT', 0), (5, 'FSO', 4, 'FSO', 0);
insert into doc_prioridadSubtipoDocumento values (1, 2, 1, '01');
insert into doc_documento values (1, 'COT-1', 1, 0, 1, '01'), (2, 'COT-1b', 1, 1, 1, '01'), (3, 'OT-1', 1, 1, 4, '01'),
    (4, 'SOL-1', 2, 0, 3, '01'), (5, 'SOL-2', 1, 0, 3, '01'), (6, 'FSO-1', 1, 0, 5, '01');
insert into [doc_documento.cotizacion] values (1, 3, 1), (2, 3, 2);
insert into [doc_documento.ot] values (3, 1, 1);
insert into [doc_documento.solicitud] values (4, 3, 3), (5, 1, 1);
insert into [doc_documento.alquiler] values (6);
insert into equ_detalleAlquiler values (1, 2, 6, 1, 1), (2, 1, 6, 3, 1);
